/*
 * Maps one log row of an after-sale case to Ce_ErpTradeAfterSaleLog through Castle ActiveRecord,
 * keyed to the case by the string tid. Each row holds the acting user, a responsible user,
 * content, a type code, a rejection reason and a refund-voucher image. The class adds no query or
 * delete helpers of its own.
 */
using System;
using NHibernate;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("Ce_ErpTradeAfterSaleLog")]
    public class CeErpTradeAfterSaleLog : ComBase<CeErpTradeAfterSaleLog>
    {
        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        /// <summary>
        /// Has no initializer, but an int field defaults to 0 like the other IDs here.
        /// </summary>
        int _responsibleId;
        /// <summary>
        /// 用户责任人
        /// </summary>
        [Property()]
        public int ResponsibleId
        {
            get { return _responsibleId; }
            set { _responsibleId = value; }
        }

        /// <summary>
        /// The bare [Property] attribute on tid is equivalent to the [Property()] form used
        /// elsewhere.
        /// </summary>
        string _tid = "";
        /// <summary>
        /// 售后ID
        /// </summary>
        [Property]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        string _con = "";
        /// <summary>
        /// 内容
        /// </summary>
        [Property()]
        public string Con
        {
            get { return _con; }
            set { _con = value; }
        }
        int _userId = 0;
        /// <summary>
        /// 创建人编号
        /// </summary>
        [Property()]
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        DateTime? _createdTime = null;
        /// <summary>
        /// 创建时间
        /// </summary>
        [Property()]
        public DateTime? createdTime
        {
            get { return _createdTime; }
            set { _createdTime = value; }
        }
        /// <summary>
        /// Only 0 and 1 are described; any other int is accepted and stored unchanged.
        /// </summary>
        int _type = 0;
        /// <summary>
        /// 类型（ 0=发布驳回 1=发布同意）
        /// </summary>
        [Property()]
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// The string fields start empty, so a row saved without a rejection stores "" rather than
        /// NULL.
        /// </summary>
        string _afterSaleBackReason = "";
        /// <summary>
        /// 驳回原因
        /// </summary>
        [Property()]
        public string AfterSaleBackReason
        {
            get { return _afterSaleBackReason; }
            set { _afterSaleBackReason = value; }
        }
        string _afterSaleBackImg = "";
        /// <summary>
        /// 退款凭证
        /// </summary>
        [Property()]
        public string AfterSaleBackImg
        {
            get { return _afterSaleBackImg; }
            set { _afterSaleBackImg = value; }
        }
    }
}
