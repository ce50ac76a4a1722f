/*
 * Generic base for the ActiveRecord entities, giving each one table-name lookup, string-built
 * SELECTs, raw SQL and stored-procedure execution, and generators for running codes. SimpleQuery,
 * Query and MultiQuery send SQL through DbHelper's DbConn. The Execute methods instead open a new
 * NHibernate session for type T on each call, borrow its connection, enlist in its transaction
 * when one is active, and dispose the session at the end. Every SQL text is logged at Info level
 * before it runs. Table names are read once from the ActiveRecord attribute and cached per type,
 * so later lookups skip reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Castle.ActiveRecord;
using Castle.ActiveRecord.Framework;
using NHibernate.Criterion;
using log4net;
using SQLData;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;

namespace BizCom
{
    public class ComBase<T> : ActiveRecordBase<T>
    {
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each ComBase&lt;T&gt;
        /// has its own cache, lock object and code locks.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, string> _dicTable = new ConcurrentDictionary<Type, string>();
        private static Object dicTable_Flag = 1;
        /// <summary>
        /// Lock objects for GetGenCode and GetGenCode2; because they are per closed type, they only
        /// serialise callers that go through the same ComBase&lt;T&gt;.
        /// </summary>
        public static Object genCode = new Object();
        public static Object genCode2 = new Object();
        static ILog logger = log4net.LogManager.GetLogger("ComBase");
        /// <summary>
        /// Instance counterpart of GetName; it resolves the name from the runtime type of the
        /// object rather than from T.
        /// </summary>
        public string TName
        {
            get
            {
                return GetTableName();
            }
        }

        /// <summary>
        /// Both properties only pass through DbHelper's connection and transaction objects.
        /// </summary>
        public static IDataAccess DbConn
        {
            get
            {
                return DbHelper.DbConn;
            }
        }
        public static DbTrans DbTran
        {
            get
            {
                return DbHelper.DbTran;
            }
        }

        /// <summary>
        /// Uses double-checked locking: the first check avoids the lock once the type is cached,
        /// and the second check inside the lock stops two threads from both reading the attribute.
        /// The entity must carry an ActiveRecordAttribute, or lAttr is null and reading Table
        /// throws.
        /// </summary>
        public virtual string GetTableName()
        {

            Type lType = this.GetType();

            if (!_dicTable.ContainsKey(lType))
            {
                lock (dicTable_Flag)//锁定同步，很重要
                {
                    if (!_dicTable.ContainsKey(lType))
                    {
                        ActiveRecordAttribute lAttr = GetAttribute<ActiveRecordAttribute>(lType);
                        _dicTable.TryAdd(lType, lAttr.Table);
                    }
                }
            }


            return _dicTable[lType];
        }

        /// <summary>
        /// The method's own type parameter T hides the class's T. It matches only the exact
        /// attribute type, so a subclass of the attribute is not found and null is returned.
        /// </summary>
        T GetAttribute<T>(Type lType) where T : Attribute
        {
            Object[] objAttrs = lType.GetCustomAttributes(false);

            for (Int32 i = 0; i < objAttrs.Length; i++)
            {
                if (typeof(T) == objAttrs[i].GetType())
                    return (T)objAttrs[i];
            }

            return null;
        }


        /// <summary>
        /// 获取视图名称
        /// </summary>
        /// <returns></returns>
        public static string GetViewName()
        {
            // Swaps a leading X_ or S_ for view_, ignoring case; for example, s_Orders becomes
            // view_Orders, while a name like CE_ErpBill comes back unchanged.
            string vname = GetName();
            vname = Regex.Replace(vname, "^X_", "view_", RegexOptions.IgnoreCase);
            vname = Regex.Replace(vname, "^S_", "view_", RegexOptions.IgnoreCase);
            return vname;
        }
        /// <summary>
        /// 获取表名称
        /// </summary>
        /// <returns></returns>
        public static string GetName()
        {
            // Keys the cache by T rather than the runtime type, which lets static callers resolve
            // the table without an instance.
            Type lType = typeof(T);

            if (!_dicTable.ContainsKey(lType))
            {
                lock (dicTable_Flag)//锁定同步，很重要
                {
                    if (!_dicTable.ContainsKey(lType))
                    {
                        ActiveRecordAttribute lAttr = GetAttributeByView<ActiveRecordAttribute>(lType);
                        _dicTable.TryAdd(lType, lAttr.Table);
                    }
                }
            }


            return _dicTable[lType];
        }
        /// <summary>
        /// Same exact-type scan as GetAttribute, but static so GetName can call it.
        /// </summary>
        static T GetAttributeByView<T>(Type lType) where T : Attribute
        {
            Object[] objAttrs = lType.GetCustomAttributes(false);

            for (Int32 i = 0; i < objAttrs.Length; i++)
            {
                if (typeof(T) == objAttrs[i].GetType())
                    return (T)objAttrs[i];
            }

            return null;
        }
        public static DataTable SimpleQuery()
        {
            return SimpleQuery(0, "", "", "");
        }
        public static DataTable SimpleQuery(string where)
        {
            return SimpleQuery(0, "", "", where);
        }
        /// <summary>
        /// 获取指定的记录
        /// </summary>
        /// <param name="top">记录数</param>
        /// <param name="filter">字段</param>
        /// <param name="orderby">排序</param>
        /// <param name="where">Where语句（不带where关键词）</param>
        /// <returns>DataTable结果集</returns>
        public static DataTable SimpleQuery(int top, string filter, string orderby, string where)
        {
            string ls_top = "";
            if (top > 0)
                ls_top = " top " + top.ToString();


            if (filter == "")
                filter = "*";

            if (orderby != "")
                orderby = " order by " + orderby;

            if (where != "")
                where = " where " + where;

            string sql = string.Format("select {4} {0} from {1} {2} {3}", filter, GetName(), where, orderby, ls_top);
            WirteLog(sql);
            // Only the first result table is returned, so any further tables the SQL produces are
            // dropped.
            return DbConn.ExecuteDataset(sql).Tables[0];

        }



        /// <summary>
        /// 执行自定义多条SQL语句，返回结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataSet MultiQuery(string sql)
        {
            // The text may hold several statements, and each result set becomes its own table in
            // the returned DataSet.
            WirteLog(sql);
            return DbConn.ExecuteDataset(sql);
        }

        /// <summary>
        /// 查询数据（使用视图）
        /// </summary>
        /// <param name="top"></param>
        /// <param name="filter"></param>
        /// <param name="orderby"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public static DataTable Query(int top, string filter, string orderby, string where)
        {
            string ls_top = "";
            if (top > 0)
                ls_top = " top " + top.ToString();


            if (filter == "")
                filter = "*";

            if (orderby != "")
                orderby = " order by " + orderby;

            if (where != "")
                where = " where " + where;

            // Same assembly as SimpleQuery, but it reads from the view name, so an entity without
            // an X_ or S_ prefix queries its own table.
            string sql = string.Format("select {4} {0} from {1} {2} {3}", filter, GetViewName(), where, orderby, ls_top);
            WirteLog(sql);
            return DbConn.ExecuteDataset(sql).Tables[0];

        }

        /// <summary>
        /// The shorter overloads all funnel into the four-argument Query, using 0 for no top limit
        /// and empty strings for the parts left out.
        /// </summary>
        public static DataTable Query(int top, string where)
        {
            return Query(top, "", "", where);
        }
        public static DataTable Query(int topRecord)
        {
            return Query(topRecord, "");
        }
        public static DataTable Query(string filter, string orderby, string where)
        {
            return Query(0, filter, orderby, where);
        }
        public static DataTable Query(string orderby, string where)
        {
            return Query(0, "", orderby, where);
        }
        public static DataTable Query(string where)
        {
            return Query(0, where);
        }
        public static DataTable Query()
        {
            return Query("");
        }


        /// <summary>
        /// 事务执行多条SQL语句
        /// </summary>
        /// <param name="sql"></param>
        public static void TransExecuteNonQuery(string sql)
        {
            WirteLog(sql);
            // The ActiveRecord scope commits on dispose only if no vote to roll back was cast; the
            // exception is rethrown after the rollback vote so callers still see the failure.
            using (TransactionScope ts = new TransactionScope())
            {
                try
                {
                    ExecuteNonQuery(sql);
                    ts.VoteCommit();
                }
                catch (Exception)
                {
                    ts.VoteRollBack();
                    throw;
                }
            }

        }

        public static string CreateCode(string field, string table, string tag)
        {
            // Produces tag + yyMM + a 4-digit counter that restarts each month. If the highest
            // existing value is INV<yyMM>0012, the result is INV<yyMM>0013; if none exists, it is
            // INV<yyMM>0001. Past 9999, PadLeft does not trim, so the counter grows to 5 digits.
            // The field and table names are inserted as given, and only the prefix has its quotes
            // doubled.
            DateTime dt = DateTime.Now;
            string datetimestr = dt.ToString("yyMM");
            string sql = string.Format("select isnull(max({1}),'') from {2} where {1} like '{0}%'", (tag + datetimestr).Replace("'", "''"), field, table);

            object obj = ExecuteScalar(sql);
            if (obj != null && obj.ToString() != "")
            {
                string value = obj.ToString();
                value = value.Substring((tag + datetimestr).Length);
                // The text after the prefix must be all digits for Convert.ToInt32, so a stray
                // matching value with other characters makes this throw.
                int next = Convert.ToInt32(value) + 1;
                return tag + datetimestr + next.ToString().PadLeft(4, '0');
            }

            return tag + datetimestr + "0001";
        }

        /// <summary>
        /// Same max-plus-one scheme without the month part and with 5 digits: if C00041 is the
        /// highest value the result is C00042, and with no rows it is C00001.
        /// </summary>
        public static string CreateNoPrevCode(string field, string table, string tag)
        {
            string sql = string.Format("select isnull(max({1}),'') from {2} where {1} like '{0}%'", tag.Replace("'", "''"), field, table);

            object obj = ExecuteScalar(sql);
            if (obj != null && obj.ToString() != "")
            {
                string value = obj.ToString();
                value = value.Substring(tag.Length);
                int next = Convert.ToInt32(value) + 1;
                return tag  + next.ToString().PadLeft(5, '0');
            }

            return tag  + "00001";
        }

        /// <summary>
        /// Generalises CreateNoPrevCode with a caller-chosen width; with len 3 and no rows the
        /// result is tag + 001.
        /// </summary>
        public static string AutoCode(string field, string table, string tag,int len)
        {
            string sql = string.Format("select isnull(max({1}),'') from {2} where {1} like '{0}%'", tag.Replace("'", "''"), field, table);

            object obj = ExecuteScalar(sql);
            if (obj != null && obj.ToString() != "")
            {
                string value = obj.ToString();
                value = value.Substring(tag.Length);
                int next = Convert.ToInt32(value) + 1;
                return tag  + next.ToString().PadLeft(len, '0');
            }

            return tag + "1".PadLeft(len, '0');
        }

        /// <summary>
        /// 统一生成编号
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static string GetGenCode(string tag, string prefix, int len)
        {
            SqlParameter[] paras = new SqlParameter[] { 
                new SqlParameter("@tag", SqlDbType.VarChar,20),
                new SqlParameter("@prefix",SqlDbType.VarChar,20),
                new SqlParameter("@codelen",SqlDbType.Int),
                new SqlParameter("@otag",SqlDbType.VarChar,50),
            };
            paras[0].Value = tag;
            paras[1].Value = prefix;
            paras[2].Value = len;
            paras[3].Direction = ParameterDirection.Output;

            // The lock spans the procedure call and the read of the output, so two callers in this
            // process through the same ComBase<T> cannot run the procedure at the same time.
            lock (genCode)
            {
                ExecuteNonQueryStore("sp_getgencode", paras);
                return paras[3].Value.ToString();
            }
        }

        /// <summary>
        /// 统一生成编号
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static string GetGenCode2(string tag, string prefix, int len)
        {
            SqlParameter[] paras = new SqlParameter[] { 
                new SqlParameter("@tag", SqlDbType.VarChar,20),
                new SqlParameter("@prefix",SqlDbType.VarChar,20),
                new SqlParameter("@codelen",SqlDbType.Int),
                new SqlParameter("@otag",SqlDbType.VarChar,50),
            };
            paras[0].Value = tag;
            paras[1].Value = prefix;
            paras[2].Value = len;
            paras[3].Direction = ParameterDirection.Output;

            lock (genCode2)
            {
                ExecuteNonQueryStore("sp_getgencode2", paras);
                return paras[3].Value.ToString();
            }
        }
        /// <summary>
        /// hid
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static string GetHid(string tag, string prefix)
        {
            SqlParameter[] paras = new SqlParameter[] { 
                new SqlParameter("@compid", SqlDbType.NVarChar,10),
                new SqlParameter("@ls_hid", SqlDbType.NVarChar,10),
                new SqlParameter("@indate", SqlDbType.NVarChar,10),
                new SqlParameter("@inupd", SqlDbType.NVarChar,10),
                new SqlParameter("@ls_rhid",SqlDbType.VarChar,20)
            };
            paras[0].Value = "01";//公司
            paras[1].Value = tag;
            paras[2].Value = prefix;
            paras[3].Value = "yes";
            paras[4].Direction = ParameterDirection.Output;
            ExecuteNonQueryStore("gf_GetHid", paras);

            return paras[4].Value.ToString();
        }


        public static T Get(object id)
        {
            // Convert.ToInt32 accepts an int or a numeric string; a null id becomes 0, which
            // normally matches no row, so null is returned.
            return FindFirst(Restrictions.Eq("ID", Convert.ToInt32(id)));
        }
        public static DataSet ExecuteDataset(string sql)
        {
            WirteLog(sql);
            // Each call opens its own session for T and disposes it afterwards. The DataSet is
            // fully filled before the using block ends, so the caller can still read it.
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            using (NHibernate.ISession session = holder.CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;

                if (session.Transaction.IsActive)
                    session.Transaction.Enlist(cmd);
                // The command is cast to SqlCommand, so this only works when the session's
                // connection is a SQL Server connection; any other provider gives a null command
                // to the adapter.
                IDbDataAdapter adapter = new SqlDataAdapter(cmd as SqlCommand);
                DataSet ds = new DataSet();
                adapter.Fill(ds);

                return ds;
            }
        }

        public static int ExecuteNonQuery(string sql)
        {
            WirteLog(sql);
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            using (NHibernate.ISession session = holder.CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;

                // Enlisting makes the statement run inside the session's active transaction
                // instead of beside it.
                if (session.Transaction.IsActive)
                    session.Transaction.Enlist(cmd);


                return cmd.ExecuteNonQuery();
            }
        }

        public static DataSet ExecuteDataSetStore(string sql, SqlParameter[] paras)
        {
            WirteLog(sql);
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            using (NHibernate.ISession session = holder.CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                // Parameters are attached before CommandText is set; the order makes no difference
                // because nothing runs until Fill.
                cmd.CommandType = CommandType.StoredProcedure;
                if (paras != null)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        cmd.Parameters.Add(paras[i]);
                    }
                }
                cmd.CommandText = sql;

                if (session.Transaction.IsActive)
                    session.Transaction.Enlist(cmd);

                IDbDataAdapter adapter = new SqlDataAdapter(cmd as SqlCommand);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        public static int ExecuteNonQueryStore(string sql, SqlParameter[] paras)
        {
            WirteLog(sql);
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            using (NHibernate.ISession session = holder.CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                // Output parameters are written back into the caller's SqlParameter objects, which
                // is how GetGenCode and GetHid read their results after this returns.
                cmd.CommandType = CommandType.StoredProcedure;
                if (paras != null)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        cmd.Parameters.Add(paras[i]);
                    }
                }
                cmd.CommandText = sql;

                if (session.Transaction.IsActive)
                    session.Transaction.Enlist(cmd);


                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows; the
        /// code generators wrap their max in isnull so they get a value even when no rows match.
        /// </summary>
        public static object ExecuteScalar(string sql)
        {
            WirteLog(sql);
            ISessionFactoryHolder holder = ActiveRecordMediator.GetSessionFactoryHolder();
            using (NHibernate.ISession session = holder.CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;

                if (session.Transaction.IsActive)
                    session.Transaction.Enlist(cmd);

                return cmd.ExecuteScalar();
            }
        }
        /// <summary>
        /// Every SQL path above calls this before executing, so the Info log shows each statement
        /// even when it later fails.
        /// </summary>
        private static void WirteLog(string text)
        {
            logger.Info(text);
        }

    }
}
