/*
 * Checks the static finders, clones and deletes of the order, sub-order and item entities, along
 * with the trade log, the system and login logs, and the sync-status records. Most checks read
 * back through raw counts with Database.Scalar, so they test the stored rows and not only the
 * entity API. Each test uses its own tid or ctid prefix to keep clear of rows left by the other
 * tests in the shared database.
 */
using System;
using log4net.Appender;
using SQLData;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class OrderTests
    {
        [Fact]
        public void OrdersSubOrdersAndItemsAreFoundClonedAndDeleted()
        {
            CeErpTrade trade = new CeErpTrade { tid = "o14", buyer_nick = "buyer14" };
            trade.Create();
            Assert.Equal("buyer14", CeErpTrade.Get("o14").buyer_nick);
            Assert.Equal("o14", CeErpTrade.GetByName("buyer14").tid);
            // Clone must give a separate instance with the same tid and buyer_nick.
            CeErpTrade copy = (CeErpTrade)trade.Clone();
            Assert.Equal(("o14", "buyer14"), (copy.tid, copy.buyer_nick));
            Assert.NotSame(trade, copy);

            new CeErpTradeCell { ctid = "o14-1", tid = "o14", OrderSn = "SN14" }.Create();
            // This cell is stored with the "C1_" prefix, and GetByCtid_M is expected to find it
            // from the unprefixed "o14-2".
            new CeErpTradeCell { ctid = "C1_o14-2", tid = "o14-other" }.Create();
            CeErpTradeCell cell = CeErpTradeCell.GetByCtid("o14-1");
            Assert.Equal("o14-1", CeErpTradeCell.GetByTid("o14").ctid);
            Assert.Equal("C1_o14-2", CeErpTradeCell.GetByCtid_M("o14-2").ctid);
            Assert.Equal("o14-1", CeErpTradeCell.GetByCode("SN14").ctid);
            Assert.Equal("o14-1", CeErpTradeCell.Get(cell.ID).ctid);
            Assert.Equal(cell.ctid, ((CeErpTradeCell)cell.Clone()).ctid);
            // The cell with ptid o14-1 gives o14-1 a sub-order, so UpdateRelationOrder records
            // exactly one S_BuChaJia row for it.
            new CeErpTradeCell { ctid = "o14-3", ptid = "o14-1" }.Create();
            CeErpTradeCell.UpdateRelationOrder("o14-1");
            Assert.Equal(1, Database.Scalar("select count(0) from S_BuChaJia where ctid='o14-1'"));
            CeErpTradeCell.Del(cell.ID);
            CeErpTradeCell.DelByCtid("C1_o14-2");
            Assert.Null(CeErpTradeCell.GetByCtid("o14-1"));
            Assert.Null(CeErpTradeCell.GetByCtid_M("o14-2"));

            new CeErpTradeOrder { oid = "oid14", tid = "o14", title = "item" }.Create();
            Assert.Equal("item", CeErpTradeOrder.GetByOid("oid14").title);
            // Del takes the row ID, which is read from the table because the entity is not kept.
            CeErpTradeOrder.Del(Database.Scalar("select ID from CE_ErpTradeOrder where oid='oid14'"));
            Assert.Null(CeErpTradeOrder.GetByOid("oid14"));

            // Cell o14-1 was deleted above, so the extension row is written without a matching
            // cell. The two numbers are read back as orderType 20 and orderFrom 30.
            CeErpTradeCellExtend.createInfo("o14-1", 20, 30);
            Assert.Equal((20, 30), (CeErpTradeCellExtend.getByTid("o14-1").orderType, CeErpTradeCellExtend.getByTid("o14-1").orderFrom));
            CeErpTrade.Del("o14");
            Assert.Null(CeErpTrade.Get("o14"));
        }

        [Fact]
        public void CellExtendCreateInfoInsertsOnceThenUpdates()
        {
            CeErpTradeCellExtend.createInfo("r14 ext");
            // The first call gives no type values, and the second must update that same row
            // instead of inserting, leaving one row with 20 and 40.
            CeErpTradeCellExtend.createInfo("r14 ext", 20, 40);
            Assert.Equal(1, Database.Scalar("select count(0) from Ce_ErpTradeCellExtend where ctid='r14 ext'"));
            CeErpTradeCellExtend ext = CeErpTradeCellExtend.getByTid("r14 ext");
            Assert.Equal((20, 40), (ext.orderType, ext.orderFrom));
        }

        [Fact]
        public void UpdateRelationOrderRecordsOnlyCtidsThatHaveSubOrders()
        {
            new CeErpTradeCell { ctid = "r14 sub", ptid = "r14p" }.Create();
            new CeErpTradeCell { ctid = "r14 sub2", ptid = "S_r14p" }.Create();
            // The sub-order's ptid is "r14p", yet the row is expected under "C1_r14p". "S_r14p"
            // must record nothing even though sub2 names it as ptid, and the empty ctid must not
            // throw.
            CeErpTradeCell.UpdateRelationOrder("C1_r14p");
            CeErpTradeCell.UpdateRelationOrder("r14q");
            CeErpTradeCell.UpdateRelationOrder("S_r14p");
            CeErpTradeCell.UpdateRelationOrder("");
            Assert.Equal(1, Database.Scalar("select count(0) from S_BuChaJia where ctid='C1_r14p'"));
            Assert.Equal(0, Database.Scalar("select count(0) from S_BuChaJia where ctid in ('r14q','S_r14p','r14p')"));
        }

        [Fact]
        public void LogsAreWrittenFoundAndDeleted()
        {
            CeErpTradeLog.AddLog("l15", 10, 1);
            CeErpTradeLog.AddLog("l15", 20, 1, "made");
            // GetByTidAndStatus returns a count: 1 for the state that was logged, 0 for one that
            // was not.
            Assert.Equal(1, CeErpTradeLog.GetByTidAndStatus("l15", 20));
            Assert.Equal(0, CeErpTradeLog.GetByTidAndStatus("l15", 30));
            CeErpTradeLog.Del(Database.Scalar("select ID from CE_ErpTradeLog where tid='l15' and OrderState=20"));
            Assert.Equal(0, CeErpTradeLog.GetByTidAndStatus("l15", 20));

            XLog.SaveLog(1501, "plain");
            XLog.SaveLog(1501, "failed", new InvalidOperationException("why"));
            // The exception message is appended after "|||": "failed" and "why" are stored as
            // "failed|||why".
            Assert.Equal(1, Database.Scalar("select count(0) from X_Log where UserID=1501 and Msg='failed|||why'"));
            XLog.Del(Database.Scalar("select ID from X_Log where UserID=1501 and Msg='plain'"));
            Assert.Equal(1, Database.Scalar("select count(0) from X_Log where UserID=1501"));

            Log_Login.Save("l15 user", "10.1.5.1", false, "bad password");
            // A failed login (false) is stored with is_success 0.
            Assert.Equal(0, Database.Scalar("select is_success from Log_Login where user_name='l15 user' and err_msg='bad password'"));

            MemoryAppender lines = new MemoryAppender();
            ((log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(typeof(LogOperate).Assembly, "LogOperate").Logger).AddAppender(lines);
            LogOperate.Save(15, "l15 user", "10.1.5.1", "/orders");
            Assert.Contains("pagePath:/orders", lines.GetEvents()[0].RenderedMessage);
            // LogOperate.Save goes to the log only, and the LogOperate table stays empty.
            Assert.Equal(0, Database.Scalar("select count(0) from LogOperate"));
        }

        [Fact]
        public void SyncRecordsAreCreatedResetAndMarked()
        {
            CeErpDataSendOrderInfo.createObject("s16");
            CeErpDataSendOrderInfo.updateAsync("s16", "{\"a\":1}");
            Assert.True(CeErpDataSendOrderInfo.GetByCtid("s16").isSync);
            // Calling createObject again for an existing ctid resets isSync to false instead of
            // failing.
            CeErpDataSendOrderInfo.createObject("s16");
            Assert.False(CeErpDataSendOrderInfo.GetByCtid("s16").isSync);
            // The apostrophe in the message checks that quotes are stored intact.
            CeErpDataSendOrderInfo.updateError("s16", "it's down", "{}");
            Assert.Equal("it's down", CeErpDataSendOrderInfo.GetByCtid("s16").errorBack);
            // An empty ctid creates nothing that GetByCtid can find.
            CeErpDataSendOrderInfo.createObject("");
            Assert.Null(CeErpDataSendOrderInfo.GetByCtid(""));

            CeErpTradeSpu spu = new CeErpTradeSpu { spuId = "spu16", tid = "s16" };
            spu.Create();
            Assert.Equal(spu.ID, CeErpTradeSpu.GetBySpuId("spu16").ID);
            CeErpTradeSpu.updateAsync(spu.ID.ToString());
            CeErpTradeSpu.updateError(spu.ID.ToString(), "rejected");
            // After updateError the row is expected to be flagged isSync=1 and to hold the
            // message.
            Assert.Equal("rejected", DbHelper.DbConn.ExecuteScalar("select message from CE_ErpTradeSpu where isSync=1 and ID=" + spu.ID));

            CeErpSukuraData.createInfo("s16", 3);
            Assert.Equal(1, Database.Scalar("select count(0) from CE_ErpSukuraData where tid='s16' and type=3"));
            int id = Database.Scalar("select ID from CE_ErpSukuraData where tid='s16'");
            // A non-numeric id must be ignored without throwing, so the numeric call that follows
            // is what removes the row.
            CeErpSukuraData.Del("not a number");
            CeErpSukuraData.Del(id.ToString());
            Assert.Equal(0, Database.Scalar("select count(0) from CE_ErpSukuraData where tid='s16'"));
        }
    }
}
