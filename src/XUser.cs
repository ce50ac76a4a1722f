/*
 * Active Record mapping of the X_User account table, with lookups for login and cookie checks and
 * direct SQL for password and state changes. The login lookups match ID or Account together with
 * PassWord or Ticket, exactly as given. Password resets and the delete, open and freeze operations
 * are keyed by account id, and some also by a personid column that this class does not map.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Castle.ActiveRecord;
using Castle.ActiveRecord.Queries;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("X_User")]
    public class XUser : ComBase<XUser>
    {

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }


        private int _roleID = 0;
        [Property]
        public int RoleID
        {
            set { _roleID = value; }
            get { return _roleID; }
        }


        private string _account = "";
        [Property]
        public string Account
        {
            set { _account = value; }
            get { return _account; }
        }


        private string _passWord = "";
        [Property]
        public string PassWord
        {
            set { _passWord = value; }
            get { return _passWord; }
        }

        [Property]
        public DateTime? CreateTime { get; set; }

        [Property]
        public DateTime? PreLoginTime { get; set; }

        [Property]
        public DateTime? CurLoginTime { get; set; }


        private string _loginIP = "";
        [Property]
        public string LoginIP
        {
            set { _loginIP = value; }
            get { return _loginIP; }
        }


        private string _ticket = "";
        [Property]
        public string Ticket
        {
            set { _ticket = value; }
            get { return _ticket; }
        }


        /// <summary>
        /// OpenAccount writes 0 and FreezeAccount writes 1 to this column.
        /// </summary>
        private int _state = 0;
        [Property]
        public int State
        {
            set { _state = value; }
            get { return _state; }
        }


        private string _station = "";
        [Property]
        public string Station
        {
            set { _station = value; }
            get { return _station; }
        }


        #region ExtendMethod
        /// <summary>
        /// Deletes by id only, unlike RealDel, which also requires a matching personId.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from X_User where id=@id");
            DbConn.ExecuteScalar(CommandType.Text, strSql.ToString(), new SqlParameter("@id", id));
        }

        /// <summary>
        /// 登录验证 客户端使用
        /// </summary>
        public static XUser Get(int uId, string pwd)
        {
            // HQL query on mapped property names; uId and pwd bind to the two ? placeholders in
            // order, and the method returns the first result, or null when the array is empty.
            SimpleQuery query = new SimpleQuery(typeof(XUser), @"from XUser user where user.ID = ? and user.PassWord = ?", uId, pwd);
            XUser[] list = (XUser[])ExecuteQuery(query);
            if (list.Length > 0) return list[0];
            return null;
        }


        public static XUser GetUserByCookie(string account, string ticket)
        {
            // Account and Ticket must both match.
            XUser user = FindFirst(Expression.Sql("Account=? and Ticket=?", new object[] { account, ticket }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
            return user;
        }

        public static XUser GetByLogin(string account, string pwd)
        {
            // Account and Password must both match exactly as given.
            return FindFirst(Expression.Sql("Account=? and Password=? ", new object[] { account, pwd }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }

        public static void ResetPwd(int id, string pwd)
        {
            // Parameterized update of one account; a null pwd is stored as "".
            string sql = "update x_user set password=@pwd where id=@id";
            SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@pwd", pwd ?? ""), new SqlParameter("@id", id) };
            DbConn.ExecuteScalar(CommandType.Text, sql, parms);
        }

        public static void ResetPersonPwd(int pId, string pwd)
        {
            // Keyed by personid, so every X_User row belonging to that person gets the new
            // password.
            string sql = "update x_user set password=@pwd where personid=@pId";
            SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@pwd", pwd ?? ""), new SqlParameter("@pId", pId) };
            DbConn.ExecuteScalar(CommandType.Text, sql, parms);
        }

        public static int RealDel(int id, int pId)
        {
            StringBuilder strSql = new StringBuilder();
            // id and personId must both match, so a mismatched pair deletes nothing.
            strSql.AppendFormat("delete from x_user where id={0} and personId={1} ;", id, pId);
            return ExecuteNonQuery(strSql.ToString());
        }

        public static int OpenAccount(int id, int pId)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets state 0 only when the id and the PersonID belong to the same row.
            strSql.AppendFormat("update x_user set state=0 where ID={0} and PersonID={1};", id, pId);
            return ExecuteNonQuery(strSql.ToString());
        }

        public static int FreezeAccount(int id, int pId)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets state 1, the value that OpenAccount reverts to 0.
            strSql.AppendFormat("update x_user set state=1 where id={0} and PersonID={1} ;", id, pId);
            return ExecuteNonQuery(strSql.ToString());
        }


        #endregion

    }
}
