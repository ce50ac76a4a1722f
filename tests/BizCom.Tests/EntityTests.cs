using System;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class EntityTests
    {
        [Fact]
        public void EachKeyKindCreatesUpdatesAndFindsBack()
        {
            CeErpShop shop = new CeErpShop { ShopName = "native", AddTime = DateTime.Now };   // Native
            shop.Create();
            shop.Leader = "lead";
            shop.Update();
            Assert.Equal("lead", CeErpShop.GetShopById(shop.ID).Leader);

            CeErpTradeLog log = new CeErpTradeLog { tid = "identity", OrderState = 10 };     // Identity
            log.Create();
            log.Con = "changed";
            log.Update();
            Assert.Equal("changed", CeErpTradeLog.FindFirst(NHibernate.Criterion.Restrictions.Eq("ID", log.ID)).Con);

            CeErpTrade trade = new CeErpTrade { tid = "assigned-1", buyer_nick = "nick" };   // Assigned
            trade.Create();
            trade.payment = 12.5;
            trade.Update();
            Assert.Equal(12.5, CeErpTrade.Get("assigned-1").payment);

            CeErpTradeRefund refund = new CeErpTradeRefund { refund_id = "manual-1", tid = "assigned-1" };  // Manual
            refund.Create();
            refund.reason = "broken";
            refund.Update();
            Assert.Equal("broken", CeErpTradeRefund.Get("manual-1").reason);
        }
    }
}
