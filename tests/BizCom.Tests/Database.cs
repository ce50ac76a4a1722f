using System;
using System.Data;
using System.IO;
using System.Linq;
using SQLData;
using SqlServerStandIn;
using Xunit;

namespace BizCom.Tests
{
    /// <summary>The SQL Server stand-in in-process on a free port over a fresh file with db/schema.sql,
    /// and the library started as the example (the host's part) starts it.</summary>
    public sealed class Database : IDisposable
    {
        readonly TdsServer server;

        public Database()
        {
            string file = Path.Combine(Path.GetTempPath(), "bizcom-tests-" + Guid.NewGuid().ToString("N") + ".db");
            server = new TdsServer(file);
            server.RunScript(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            int port = server.Start(0);
            Example.Program.Start("Server=127.0.0.1," + port + ";Database=BizCom;User Id=sa;Password=sa;Encrypt=False");
        }

        public void Dispose() => server.Dispose();

        /// <summary>The first value of a query, as an int (0 for none).</summary>
        public static int Scalar(string sql) => Convert.ToInt32(DbHelper.DbConn.ExecuteScalar(sql));

        /// <summary>The ID column of a table, in ascending order.</summary>
        public static int[] Ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).OrderBy(i => i).ToArray();
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<Database> { }
}
