/*
 * Message kinds and order states; order states start at -1, next 0.
 */
namespace BizCom
{
    public enum MessageState
    {
        订单审核,
        订单退款,
        订单改价
    }

    public enum OrderState
    {
        待审核 = -1,
        待领单,
        待发布,
        待抢单,
        待设计,
        设计中,
        设计完成,
        下单完成,
        已发货,
        交易完成,
        交易关闭
    }
}
