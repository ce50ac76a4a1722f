/*
 * Tests ComBase<T>, a generic helper bound to a record type. It resolves the type's table and view
 * names, runs raw SQL as queries, scalars, datasets and transactions, and generates prefixed
 * codes. The code tests seed CE_ErpPost rows and expect the number after the highest existing
 * code. The stored-procedure test depends on the order of its calls, since the results advance
 * from call to call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace BizCom.Tests
{
    [Collection("Database")]
    public class ComBaseTests
    {
        /// <summary>
        /// Counts the X_Log rows that match a raw where clause.
        /// </summary>
        static int Count(string where) => Convert.ToInt32(ComBase<XLog>.ExecuteScalar("select count(0) from X_Log where " + where));

        [Fact]
        public void GenericHelpersReadAndWriteTheTableAndItsView()
        {
            for (int i = 1; i <= 3; i++)
                new XLog { UserID = 4242, Msg = "m" + i }.Create();
            Assert.Equal("X_Log", ComBase<XLog>.GetName());
            Assert.Equal("X_Log", new XLog().TName);
            Assert.Equal("view_Log", ComBase<XLog>.GetViewName());

            // Taking two rows by ID descending gives the last two messages, m3 then m2.
            DataTable top = ComBase<XLog>.SimpleQuery(2, "ID,Msg", "ID desc", "UserID=4242");
            Assert.Equal(new[] { "m3", "m2" }, top.Rows.Cast<DataRow>().Select(r => (string)r["Msg"]));
            Assert.Equal(3, ComBase<XLog>.Query("Msg", "ID", "UserID=4242").Rows.Count);
            // Two statements in one batch return two tables in the DataSet.
            DataSet two = ComBase<XLog>.MultiQuery("select count(0) from X_Log where UserID=4242; select Msg from X_Log where UserID=4242");
            Assert.Equal(3, (int)two.Tables[0].Rows[0][0]);
            Assert.Equal(3, two.Tables[1].Rows.Count);

            // ExecuteNonQuery returns the number of affected rows, here 3.
            Assert.Equal(3, ComBase<XLog>.ExecuteNonQuery("update X_Log set Url='u4242' where UserID=4242"));
            Assert.Equal(3, ComBase<XLog>.ExecuteDataset("select * from X_Log where Url='u4242'").Tables[0].Rows.Count);
            int id = Convert.ToInt32(ComBase<XLog>.ExecuteScalar("select max(ID) from X_Log where UserID=4242"));
            Assert.Equal("m3", ComBase<XLog>.Get(id).Msg);

            // Both statements run in one transaction, and the insert of m4 and the delete of m1
            // both take effect.
            ComBase<XLog>.TransExecuteNonQuery("insert into X_Log(UserID,Msg) values(4242,'m4'); delete from X_Log where Msg='m1' and UserID=4242");
            Assert.Equal(1, Count("UserID=4242 and Msg='m4'"));
            Assert.Equal(0, Count("UserID=4242 and Msg='m1'"));
        }

        [Fact]
        public void TransExecuteNonQueryLeavesNothingBehindWhenAStatementFails()
        {
            // The second statement fails and the SqlException reaches the caller. The first insert
            // is rolled back, so no row for user 4343 remains.
            Assert.ThrowsAny<SqlException>(() =>
                ComBase<XLog>.TransExecuteNonQuery("insert into X_Log(UserID,Msg) values(4343,'a'); insert into no_such_table(x) values(1)"));
            Assert.Equal(0, Count("UserID=4343"));
        }

        [Fact]
        public void CodesByPrefixStartAtOne()
        {
            string yyMM = DateTime.Now.ToString("yyMM");
            // With no existing codes each format starts at 1. The three formats are prefix, yyMM
            // and four digits; prefix and five digits; and prefix with the given width of 3.
            Assert.Equal("J3A" + yyMM + "0001", ComBase<CeErpPost>.CreateCode("Code", "CE_ErpPost", "J3A"));
            Assert.Equal("J3B00001", ComBase<CeErpPost>.CreateNoPrevCode("Code", "CE_ErpPost", "J3B"));
            Assert.Equal("J3C001", ComBase<CeErpPost>.AutoCode("Code", "CE_ErpPost", "J3C", 3));
        }

        [Fact]
        public void CodesByPrefixContinueFromTheHighestExistingCode()
        {
            string yyMM = DateTime.Now.ToString("yyMM");
            foreach (string code in new[] { "R3A" + yyMM + "0012", "R3A" + yyMM + "0003", "R3B00041", "R3B00007", "R3C009", "R3C010" })
                new CeErpPost { Code = code }.Create();
            // Numbering continues from the highest code, not from the count: 0012 and 0003 give
            // 0013, 00041 gives 00042, and 010 gives 011.
            Assert.Equal("R3A" + yyMM + "0013", ComBase<CeErpPost>.CreateCode("Code", "CE_ErpPost", "R3A"));
            Assert.Equal("R3B00042", ComBase<CeErpPost>.CreateNoPrevCode("Code", "CE_ErpPost", "R3B"));
            Assert.Equal("R3C011", ComBase<CeErpPost>.AutoCode("Code", "CE_ErpPost", "R3C", 3));
        }

        [Fact]
        public void StoredProceduresHandOutCodes()
        {
            Assert.Equal("G00001", ComBase<CeErpPost>.GetGenCode("job4", "G", 5));
            Assert.Equal("H001", ComBase<CeErpPost>.GetGenCode2("job4", "H", 3));
            // For the same tag GetHid gives SO1 and then SO2, so each call advances the number.
            Assert.Equal("SO1", ComBase<CeErpPost>.GetHid("job4", "SO"));
            Assert.Equal("SO2", ComBase<CeErpPost>.GetHid("job4", "SO"));

            SqlParameter[] paras =
            {
                new SqlParameter("@tag", SqlDbType.VarChar, 20) { Value = "job4" },
                new SqlParameter("@prefix", SqlDbType.VarChar, 20) { Value = "D" },
                new SqlParameter("@codelen", SqlDbType.Int) { Value = 2 },
                new SqlParameter("@otag", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output },
            };
            // The procedure fills the output parameter @otag. The expected D02 holds only after
            // the earlier calls with tag job4 in this test.
            ComBase<CeErpPost>.ExecuteDataSetStore("sp_getgencode", paras);
            Assert.Equal("D02", paras[3].Value);
        }

    }
}
