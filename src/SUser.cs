/*
 * Active Record mapping of the S_User table, plus static lookups and updates for user accounts.
 * Most lookups go through FindFirst with a raw SQL fragment whose ? placeholders are bound in
 * array order. A few helpers run SQL directly through DbConn, and some of those read or write
 * lc_user rather than S_User. At login, UserLogin finds the row by mobile or email plus password,
 * then stores the caller's IP and ticket so that GetUserByCookie can later match that ticket.
 * UserSave is the insert path and stamps the same two fields on a new row.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("S_User")]
    public class SUser : ComBase<SUser>
    {

        /// <summary>
        /// The Native key type lets the database generate the ID on Create, so new users are saved
        /// without setting it.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }


        /// <summary>
        /// String columns start as empty strings, so a user built in code and saved without setting
        /// them stores empty text rather than null.
        /// </summary>
        private string _lgName = "";
        [Property]
        public string lgName
        {
            set { _lgName = value; }
            get { return _lgName; }
        }


        private string _nickName = "";
        [Property]
        public string NickName
        {
            set { _nickName = value; }
            get { return _nickName; }
        }


        private string _realName = "";
        [Property]
        public string RealName
        {
            set { _realName = value; }
            get { return _realName; }
        }


        private string _mobile = "";
        [Property]
        public string Mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }


        /// <summary>
        /// Get, GetUserByPassWord and GetUserByUserId compare this value verbatim, so callers must
        /// pass it in the form in which it is stored.
        /// </summary>
        private string _lgPwd = "";
        [Property]
        public string lgPwd
        {
            set { _lgPwd = value; }
            get { return _lgPwd; }
        }


        private string _userPic = "";
        [Property]
        public string UserPic
        {
            set { _userPic = value; }
            get { return _userPic; }
        }


        /// <summary>
        /// GetByWeixinMiniOpenId looks users up by this value, and GetOpenId returns it.
        /// </summary>
        private string _miniopenid = "";
        [Property]
        public string miniopenid
        {
            set { _miniopenid = value; }
            get { return _miniopenid; }
        }


        private string _openid = "";
        [Property]
        public string openid
        {
            set { _openid = value; }
            get { return _openid; }
        }


        private string _unionid = "";
        [Property]
        public string unionid
        {
            set { _unionid = value; }
            get { return _unionid; }
        }


        private int _sex = 0;
        [Property]
        public int Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }


        private string _loginIP = "";
        [Property]
        public string LoginIP
        {
            set { _loginIP = value; }
            get { return _loginIP; }
        }


        private int _state = 0;
        [Property]
        public int State
        {
            set { _state = value; }
            get { return _state; }
        }


        private int _expertID = 0;
        [Property]
        public int ExpertID
        {
            set { _expertID = value; }
            get { return _expertID; }
        }

        /// <summary>
        /// Nullable and never set by UserSave, so it stays null unless the caller fills it before
        /// saving.
        /// </summary>
        [Property]
        public DateTime? AddTime { get; set; }


        private string _userName = "";
        [Property]
        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }


        private string _email = "";
        [Property]
        public string Email
        {
            set { _email = value; }
            get { return _email; }
        }

        /// <summary>
        /// UserSave sets this value and each UserLogin overwrites it; GetUserByCookie requires it
        /// to equal the presented ticket.
        /// </summary>
        private string _ticket = "";
        [Property]
        public string Ticket
        {
            set { _ticket = value; }
            get { return _ticket; }
        }


        #region ExtendMethod
        /// <summary>
        /// Runs a parameterized delete through ExecuteScalar and ignores the result; an id with no
        /// matching row deletes nothing.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from S_User where id=@id");
            DbConn.ExecuteScalar(CommandType.Text, strSql.ToString(), new SqlParameter("@id", id));
        }

        /// <summary>
        /// 根据微信unionid获取用户信息
        /// </summary>
        public static SUser GetByWeixin(string unionid)
        {
            // Exact match on unionid; if several rows share it, only the first one FindFirst
            // returns is used.
            SUser user = FindFirst(Expression.Sql("unionid=?", unionid, NHibernateUtil.String));
            return user;
        }

        public static SUser Get(string uname, string pwd)
        {
            // Both lgName and lgPwd must match exactly; the two values bind to the two ?
            // placeholders in order.
            SUser user = FindFirst(Expression.Sql("lgName=? and lgPwd=?", new object[] { uname, pwd }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
            return user;
        }

        /// <summary>
        /// 根据微信unionid或小程序Id获取用户信息
        /// </summary>
        public static SUser GetByWeixinMiniOpenId(string uid, string opid)
        {
            // Either identifier alone is enough: a row matches when its unionid equals uid or its
            // miniopenid equals opid.
            SUser user = FindFirst(Expression.Sql("unionid=? or miniopenid=?", new object[] { uid, opid }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
            return user;
        }

        public static SUser GetByWeixinMiniOpenId(string opid)
        {
            // Single-identifier form that ignores unionid.
            SUser user = FindFirst(Expression.Sql("miniopenid=?", opid, NHibernateUtil.String));
            return user;
        }

        public static void UserSave(SUser user, string ip, string ticket)
        {
            // Delegates to the four-argument overload with isFeed set to true.
            UserSave(user, true, ip, ticket);
        }

        public static void UserSave(SUser user, bool isFeed, string ip, string ticket)
        {
            // The IP and ticket are set before Create so the new row is inserted with them already
            // filled in; Create inserts a row, unlike the Update used by UserLogin.
            user.LoginIP = ip;
            user.Ticket = ticket;
            user.Create();

        }

        /// <summary>
        /// 查询用户余额
        /// </summary>
        public static double GetUserMoney(int userId)
        {
            object val = DbConn.ExecuteScalar("select usermoney from s_user where ID=" + userId);
            return Convert.ToDouble(val);
        }

        /// <summary>
        /// 根据用户Id获取微信openId
        /// </summary>
        public static string GetOpenId(int userId)
        {
            // Reads the miniopenid column, not openid; a null scalar returns "" through the check
            // below, and a DBNull value also becomes "" through ToString.
            object val = DbConn.ExecuteScalar("select miniopenid from s_user where ID=" + userId);
            if (val != null) return val.ToString();
            return "";
        }



        /// <summary>
        /// 判断数据表中是否存在用户名
        /// </summary>
        public static bool CheckExitsUser(string userName)
        {
            // Checks the UserName column through CheckExits, which builds the fragment UserName=?.
            return CheckExits("UserName", userName);
        }

        /// <summary>
        /// 判断数据表中是否存在昵称
        /// </summary>
        public static bool CheckExitsNickName(string name)
        {
            // Queries lc_user, not S_User, and compares one value against both username and
            // nickname; a null name is sent as "".
            string sql = "select count(0) from lc_user where username=@name or nickname=@name";
            SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@name", name ?? "") };
            object obj = DbConn.ExecuteScalar(CommandType.Text, sql, parms);
            // A null scalar counts as not found, and any count above zero counts as found.
            if (obj == null) return false;
            if (Convert.ToInt32(obj) > 0) return true;
            return false;
        }

        public static bool CheckExitsByWhere(string sWhere, string parms)
        {
            // The comma list is split and the pieces are passed to Exists in order. For example,
            // sWhere "Mobile=? and State=?" with parms "139,0" gives two values. A value that
            // contains a comma is split apart, and an empty parms still yields one empty value.
            string[] values = parms.Split(',');
            return Exists(sWhere, values);
        }

        public static bool CheckExits(string fieldName, string fieldValue)
        {
            // fieldName goes straight into the fragment, so it must be a column name; only
            // fieldValue is bound as a value.
            return Exists(fieldName + "=?", fieldValue);
        }

        public static bool CheckUser(string key)
        {
            // Also reads lc_user; returns true when the key equals userName, mobile or email
            // there, and a null key is sent as "".
            string sql = "select count(0) from lc_user where userName=@key or mobile=@key or email=@key";
            SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@key", key ?? "") };
            object obj = DbConn.ExecuteScalar(CommandType.Text, sql, parms);
            if (obj != null && Convert.ToInt32(obj) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 通过用户名,手机号，邮箱获取用户信息
        /// </summary>
        /// <param name="user">用户名,手机号，邮箱</param>
        public static SUser GetUserBySomeCondition(string user, string mail, string mobile)
        {
            user = user == "" ? "$$$" : user;
            mobile = mobile == "" ? "$$$" : mobile;
            mail = mail == "" ? "$$$" : mail;
            // The values array is ordered user, mobile, mail to line up with UserName, Mobile,
            // Email, which differs from the order of the method's parameters.
            return FindFirst(Expression.Sql("UserName=? or Mobile=? or Email=?", new object[] { user, mobile, mail }, new IType[] { NHibernateUtil.String, NHibernateUtil.String, NHibernateUtil.String }));
        }

        /// <summary>
        /// 根据用户名和邮箱获取用户信息
        /// </summary>
        /// <param name="user">用户名</param>
        /// <param name="email">邮箱</param>
        public static SUser GetByUserMail(string user, string email)
        {
            // Restrictions.Eq uses mapped property names, and And requires both the email and the
            // user name to match.
            SUser sUser = FindFirst(Restrictions.And(Restrictions.Eq("Email", email), Restrictions.Eq("UserName", user)));
            return sUser;
        }

        /// <summary>
        /// 根据Id和邮箱获取用户信息
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="email">邮箱</param>
        public static SUser GetByIdMail(int id, string email)
        {
            // The id and the email must both match the same row.
            SUser sUser = FindFirst(Restrictions.And(Restrictions.Eq("Email", email), Restrictions.Eq("ID", id)));
            return sUser;
        }

        /// <summary>
        /// 根据关键字(mobile,email)/手机号/邮箱获取用户信息
        /// </summary>
        /// <param name="user">关键字</param>
        public static SUser GetByMail(string user)
        {
            // One key is tried as both Email and Mobile; GetUser below builds the same query.
            SUser sUser = FindFirst(Restrictions.Or(Restrictions.Eq("Email", user), Restrictions.Eq("Mobile", user)));
            return sUser;
        }
        public static SUser GetUser(string user)
        {
            SUser sUser = FindFirst(
                    Restrictions.Or(Restrictions.Eq("Email", user), Restrictions.Eq("Mobile", user)));
            return sUser;
        }

        public static SUser GetUserByCookie(string userName, string ticket)
        {
            // userName is bound twice because each ? takes one value, once for Mobile and once for
            // Email, and the ticket must also match.
            SUser user = FindFirst(Expression.Sql("(Mobile=? or Email=?) and Ticket=?", new object[] { userName, userName, ticket }, new IType[] { NHibernateUtil.String, NHibernateUtil.String, NHibernateUtil.String }));
            return user;
        }

        public static SUser GetUserByPassWord(string key, string passWrod)
        {
            // Same shape as GetUserByCookie but with lgPwd in place of Ticket; UserLogin depends
            // on it.
            SUser user = FindFirst(Expression.Sql("(Mobile=? or Email=?) and lgPwd=?", new object[] { key, key, passWrod }, new IType[] { NHibernateUtil.String, NHibernateUtil.String, NHibernateUtil.String }));
            return user;
        }

        public static SUser GetUserByUserId(string UserId, string passWrod)
        {
            // UserId is bound as a string against the ID column.
            SUser user = FindFirst(Expression.Sql("ID=? and lgPwd=?", new object[] { UserId, passWrod }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
            return user;
        }
        public static SUser GetUserByUserId(string UserId)
        {
            SUser user = FindFirst(Expression.Sql("ID=?", UserId, NHibernateUtil.String));
            return user;
        }

        public static SUser GetUserByMobile(string mobile)
        {
            SUser user = FindFirst(Expression.Sql("Mobile=?", mobile, NHibernateUtil.String));
            return user;
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        public static void ResetPwd(string userIds)
        {
            // Each comma-separated entry is parsed with int.Parse and rejoined, so "3, 7" becomes
            // "3,7" because surrounding spaces are allowed. An empty or non-numeric entry throws
            // FormatException before any SQL runs.
            string ids = string.Join(",", Array.ConvertAll(userIds.Split(','), s => int.Parse(s).ToString()));
            // Writes a fixed stored value into the PassWord column of Lc_User, not S_User, for
            // every listed ID.
            string sql = "Update Lc_User set PassWord='4kTUiQQOdDM=' where ID in(" + ids + ")";
            DbConn.ExecuteNonQuery(sql);
        }






        /// <summary>
        /// 验证手机号码
        /// </summary>
        public static string VerifyMobile(int userId, string mobile, string verifyCode)
        {
            // @errMsg is the only value read back; the other three are inputs.
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@userId", SqlDbType.Int, 4),
                new SqlParameter("@mobile", SqlDbType.VarChar, 20),
                new SqlParameter("@verifyCode", SqlDbType.VarChar, 10),
                new SqlParameter("@errMsg", SqlDbType.VarChar, 100)
                };
            parms[0].Value = userId;
            parms[1].Value = mobile;
            parms[2].Value = verifyCode;
            // The output direction must be set before the call so that the procedure's message is
            // copied back into parms[3] afterwards.
            parms[3].Direction = ParameterDirection.Output;
            DbConn.ExecuteScalar(CommandType.StoredProcedure, "sp_VerifyMobile", parms);
            // Returns whatever sp_VerifyMobile writes to @errMsg as text; a NULL output arrives as
            // DBNull, whose ToString is "", and the ExecuteScalar result itself is ignored.
            return parms[3].Value.ToString();
        }

        /// <summary>
        /// 发送验证手机验证码
        /// </summary>
        public static string SendSmsVerify(int userId, string mobile, string verifyCode)
        {
            // Same parameter layout and output handling as VerifyMobile; only the procedure
            // differs.
            SqlParameter[] parms = new SqlParameter[]{
                new SqlParameter("@userId", SqlDbType.Int, 4),
                new SqlParameter("@mobile", SqlDbType.VarChar, 20),
                new SqlParameter("@verifyCode", SqlDbType.VarChar, 10),
                new SqlParameter("@errMsg", SqlDbType.VarChar, 100)
                };
            parms[0].Value = userId;
            parms[1].Value = mobile;
            parms[2].Value = verifyCode;
            parms[3].Direction = ParameterDirection.Output;
            DbConn.ExecuteScalar(CommandType.StoredProcedure, "sp_SendSms", parms);
            return parms[3].Value.ToString();
        }

        public static SUser UserLogin(string key, string passWrod, string ip, string ticket)
        {
            // Credentials are checked first, and a null result ends the login without touching the
            // database again.
            SUser user = GetUserByPassWord(key, passWrod);

            if (user == null) return null;

            // The new IP and ticket replace the old ones and Update writes them, so a ticket
            // issued earlier no longer matches in GetUserByCookie.
            user.LoginIP = ip;
            user.Ticket = ticket;
            user.Update();
            return user;
        }


        #endregion

    }
}
