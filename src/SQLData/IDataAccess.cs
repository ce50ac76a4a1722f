/*
 * Declares the raw SQL calls DbHelper implements: a DataSet for queries, a row count for commands,
 * and a single value from scalar calls.
 */
using System.Data;
using System.Data.SqlClient;

namespace SQLData
{
    /// <summary>
    /// 直接执行SQL语句
    /// </summary>
    public interface IDataAccess
    {
        DataSet ExecuteDataset(string sql);

        int ExecuteNonQuery(string sql);

        object ExecuteScalar(string sql);

        /// <summary>
        /// 执行SQL语句或存储过程，输出参数在返回后已赋值
        /// </summary>
        object ExecuteScalar(CommandType commandType, string sql, params SqlParameter[] parameters);
    }
}
