/*
 * Runs raw SQL against SQL Server: each call builds a fresh SqlConnection from the static
 * ConnectionString, runs one command and disposes the connection, so nothing carries over between
 * calls. Callers use the shared DbConn instance through IDataAccess; until ConnectionString is
 * set, opening the connection throws.
 */
using System.Data;
using System.Data.SqlClient;

namespace SQLData
{
    /// <summary>
    /// 数据库访问入口；宿主程序启动时设置 ConnectionString
    /// </summary>
    public class DbHelper : IDataAccess
    {
        private static readonly DbHelper _dbConn = new DbHelper();
        private static readonly DbTrans _dbTran = new DbTrans();

        public static string ConnectionString { get; set; }

        public static IDataAccess DbConn
        {
            get { return _dbConn; }
        }

        public static DbTrans DbTran
        {
            get { return _dbTran; }
        }

        public DataSet ExecuteDataset(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, conn))
            {
                DataSet ds = new DataSet();
                // Fill opens the closed connection and closes it again by itself; each result set
                // the SQL returns becomes one table in ds.
                adapter.Fill(ds);
                return ds;
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string sql)
        {
            // Runs as plain text with an empty parameter array.
            return ExecuteScalar(CommandType.Text, sql);
        }

        public object ExecuteScalar(CommandType commandType, string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandType = commandType;
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                // Gives the first column of the first row, or null when no row comes back.
                return cmd.ExecuteScalar();
            }
        }
    }
}
