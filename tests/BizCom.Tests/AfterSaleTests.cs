/*
 * Checks after-sale records keyed by trade ID against a live database: refunds, responsible-staff
 * rows with their verify state, and extend, persuade, special refund, cash return, withdraw and
 * sample records. It also covers designer bill pricing from CeErpProductPrice rows. Each test
 * creates rows with Create, calls the static lookups and deletes, and asserts what the database
 * then holds, so calls within a test depend on earlier ones. The pricing tests seed price rows for
 * one pType and one bill, run the update method, and read realPrice back.
 */
using System;
using SQLData;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class AfterSaleTests
    {
        [Fact]
        public void AfterSaleRecordsAreFoundAndDeleted()
        {
            new CeErpTradeRefund { refund_id = "rf17a", tid = "t17", oid = "oid17a" }.Create();
            new CeErpTradeRefund { refund_id = "rf17b", tid = "t17", oid = "oid17b" }.Create();
            Assert.Equal("t17", CeErpTradeRefund.Get("rf17a").tid);
            Assert.NotNull(CeErpTradeRefund.GetByTid("t17"));
            // Both keys must match, so a different tid returns null even with a valid refund ID.
            Assert.Equal("oid17b", CeErpTradeRefund.GetByTidAndReId("t17", "rf17b").oid);
            Assert.Null(CeErpTradeRefund.GetByTidAndReId("t17x", "rf17b"));
            Assert.Equal("rf17a", CeErpTradeRefund.GetByOidAndReId("oid17a", "rf17a").refund_id);
            // Del by tid removes both refunds of "t17".
            CeErpTradeRefund.Del("t17");
            Assert.Null(CeErpTradeRefund.GetByTid("t17"));

            CeErpTradeResponsible sup = new CeErpTradeResponsible { tid = "t17", UserId = 5, IsSup = 1 };
            sup.Create();
            CeErpTradeResponsible staff = new CeErpTradeResponsible { tid = "t17", UserId = 6 };
            staff.Create();
            // The third argument must equal IsSup: 1 finds the supervisor row, while 0 finds
            // nothing for user 5.
            Assert.Equal(sup.ID, CeErpTradeResponsible.GetByUserId("t17", 5, 1, 0).ID);
            Assert.Null(CeErpTradeResponsible.GetByUserId("t17", 5, 0, 0));
            Assert.NotNull(CeErpTradeResponsible.GetByCtid("t17"));
            // NumByTid, dateByTid and DelById together leave the supervisor row with BackNum 3,
            // VerifyState 2 and a VerifyTime, as asserted below.
            CeErpTradeResponsible.NumByTid(3, "t17");
            CeErpTradeResponsible.dateByTid("t17");
            CeErpTradeResponsible.DelById(sup.ID, 2);
            CeErpTradeResponsible loaded = CeErpTradeResponsible.GetById(sup.ID.ToString());
            Assert.Equal((3, 2, true), (loaded.BackNum, loaded.VerifyState, loaded.VerifyTime.HasValue));
            // DelByTid stamps the given verify state, 4, on the trade's staff row.
            CeErpTradeResponsible.DelByTid("t17", 4);
            Assert.Equal(4, CeErpTradeResponsible.GetById(staff.ID.ToString()).VerifyState);

            new CeErpTradeAfterSaleExtend { tid = "t17" }.Create();
            Assert.NotNull(CeErpTradeAfterSaleExtend.getByTid("t17"));
            CeErpPersuade persuade = new CeErpPersuade { ctid = "t17" };
            persuade.Create();
            Assert.Equal(persuade.ID, CeErpPersuade.GetByCtid("t17").ID);
            CeErpPersuade.Del(persuade.ID);
            Assert.Null(CeErpPersuade.GetByCtid("t17"));
            // The special refund stores the trade in refoid, which GetByTid searches.
            new CeErpSpecialRefund { refoid = "t17" }.Create();
            Assert.NotNull(CeErpSpecialRefund.GetByTid("t17"));
            CeErpReturnCash cash = new CeErpReturnCash { tid = "t17" };
            cash.Create();
            Assert.Equal(cash.ID, CeErpReturnCash.GetByTid("t17").ID);
            CeErpReturnCash.Del(cash.ID);
            Assert.Null(CeErpReturnCash.GetByTid("t17"));
            new CeWithdraw { tid = "w17", status = 1 }.Create();
            Assert.NotNull(CeWithdraw.GetByTid("w17"));
            // The stored status must match, so 2 finds nothing for a row with status 1.
            Assert.NotNull(CeWithdraw.GetByTidAndStatus("w17", 1));
            Assert.Null(CeWithdraw.GetByTidAndStatus("w17", 2));
            CeWithdraw.Del("w17");
            Assert.Null(CeWithdraw.GetByTid("w17"));
            CeErpTradeSample sample = new CeErpTradeSample { ctid = "t17" };
            sample.Create();
            Assert.Equal(sample.ID, CeErpTradeSample.GetBytid("t17").ID);
            CeErpTradeSample.Del(sample.ID);
            Assert.Null(CeErpTradeSample.GetBytid("t17"));
        }

        [Fact]
        public void DelByTidLeavesRowsAlreadyDeletedUntouched()
        {
            CeErpTradeResponsible open = new CeErpTradeResponsible { tid = "r17" };
            open.Create();
            CeErpTradeResponsible deleted = new CeErpTradeResponsible { tid = "r17" };
            deleted.Create();
            // Del leaves this row with VerifyState -1 and no VerifyTime. DelByTid passes over it
            // while setting the other row to 3.
            CeErpTradeResponsible.Del(deleted.ID);
            CeErpTradeResponsible.DelByTid("r17", 3);
            Assert.Equal(3, CeErpTradeResponsible.GetById(open.ID.ToString()).VerifyState);
            CeErpTradeResponsible kept = CeErpTradeResponsible.GetById(deleted.ID.ToString());
            Assert.Equal((-1, false), (kept.VerifyState, kept.VerifyTime.HasValue));
        }

        [Fact]
        public void DesignerBillsArePricedAndDesignRecordsDeleted()
        {
            // One price row for pType 18 at ws 4. The expected 43 equals 2 designs × 20 plus 3
            // modifications × 1.
            new CeErpProductPrice { pType = 18, ws = 4, designPrice = 20 }.Create();
            new CeErpDesignerBill { tid = "d18", designSize = "180x100", designNum = 2, modifyNum = 3 }.Create();
            CeErpDesignerBill.updateDesignerBill("d18", 18);
            Assert.Equal(43, CeErpDesignerBill.GetByTid("d18").realPrice);

            // updateBill prices by the paper named in the last segment of the bz text. The
            // expected 22 equals 2 × designPrice 10 plus 1 × modifyPrice 2.
            CeErpProductPrice paper = new CeErpProductPrice { pType = 19, pMaterial = "白卡纸 300g", designPrice = 10, modifyPrice = 2 };
            paper.Create();
            new CeErpDesignerBill { tid = "d18b", designNum = 2, modifyNum = 1 }.Create();
            CeErpDesignerBill.updateBill("d18b", 19, "手提袋-300x200mm-200g-白卡纸");
            Assert.Equal(22, CeErpDesignerBill.GetByTid("d18b").realPrice);
            // Del on a designer bill only sets isDel to 1, so GetByTid still returns it.
            CeErpDesignerBill.Del("d18b");
            Assert.Equal(1, CeErpDesignerBill.GetByTid("d18b").isDel);
            CeErpProductPrice.Del("x");
            // Del by ID removes the price row outright, so no pType 19 row remains.
            CeErpProductPrice.Del(paper.ID);
            Assert.Equal(0, Database.Scalar("select count(0) from CE_ErpProductPrice where pType=19"));

            new CeErpDesignInfo { type = 1, tarId = 3, shopId = 4, designId = 18 }.Create();
            // Type, target, shop and design must all match, so shop 5 returns null.
            Assert.NotNull(CeErpDesignInfo.GetByShopDesign(3, 4, 18));
            Assert.Null(CeErpDesignInfo.GetByShopDesign(3, 5, 18));
            new CeErpDesignerFinishRateNew { did = 18, ctime = new DateTime(2026, 12, 1) }.Create();
            // Del takes a day string and removes the finish-rate rows whose ctime falls on that
            // day, checked here by did.
            CeErpDesignerFinishRateNew.Del("2026-12-01");
            Assert.Equal(0, Database.Scalar("select count(0) from Ce_ErpDesignerFinishRateNew where did=18"));
            CeErpDesignerBillLog log = new CeErpDesignerBillLog();
            log.Create();
            CeErpDesignerBillLog.Del(log.ID);
            CeErpDesignerFinishRate rate = new CeErpDesignerFinishRate();
            rate.Create();
            CeErpDesignerFinishRate.Del(rate.ID);
            Assert.Equal(0, Database.Scalar("select count(0) from CE_ErpDesignerBillLog where ID=" + log.ID) + Database.Scalar("select count(0) from CE_ErpDesignerFinishRate where ID=" + rate.ID));
        }

        [Fact]
        public void UpdateDesignerBillPricesByTheSmallerSheetCountAndKeepsAPrice()
        {
            // Two bands for pType 28: ws 4 at 20 and ws 8 at 50. For bill r18a the expected 22
            // equals 1 × 20 + 2 × 1, so the ws 4 row is the one used.
            new CeErpProductPrice { pType = 28, ws = 4, designPrice = 20 }.Create();
            new CeErpProductPrice { pType = 28, ws = 8, designPrice = 50 }.Create();
            new CeErpDesignerBill { tid = "r18a", designSize = "180x100", designNum = 1, modifyNum = 2 }.Create();
            new CeErpDesignerBill { tid = "r18b", designSize = "180x100", designNum = 1, realPrice = 7 }.Create();
            CeErpDesignerBill.updateDesignerBill("r18a", 28);
            // r18b already has realPrice 7, and the update keeps it.
            CeErpDesignerBill.updateDesignerBill("r18b", 28);
            Assert.Equal(22, CeErpDesignerBill.GetByTid("r18a").realPrice);
            Assert.Equal(7, CeErpDesignerBill.GetByTid("r18b").realPrice);
        }

        [Fact]
        public void UpdateBillTakesThePaperBandFromBz()
        {
            new CeErpProductPrice { pType = 29, pMaterial = "白卡纸", designPrice = 10, modifyPrice = 2 }.Create();
            new CeErpProductPrice { pType = 29, pMaterial = "牛皮纸", designPrice = 7, modifyPrice = 1 }.Create();
            new CeErpDesignerBill { tid = "r18c", designNum = 1, modifyNum = 1 }.Create();
            // The trailing segment of bz selects the second paper row: 1 × 7 + 1 × 1 = 8.
            CeErpDesignerBill.updateBill("r18c", 29, "手提袋-300x200mm-200g-牛皮纸");
            Assert.Equal(8, CeErpDesignerBill.GetByTid("r18c").realPrice);
            new CeErpDesignerBill { tid = "r18d", designNum = 2, modifyNum = 1 }.Create();
            // With no paper segment in bz, the expected 15 equals 2 × 7 + 1 × 1, the prices of the
            // second row.
            CeErpDesignerBill.updateBill("r18d", 29, "手提袋-300x200mm");
            Assert.Equal(15, CeErpDesignerBill.GetByTid("r18d").realPrice);
        }
    }
}
