/*
 * Maps CE_ErpUser login accounts to an ActiveRecord entity and gathers the account operations. It
 * offers lookups by name, by ID and password, by account and ticket, and by account and password,
 * plus raw-SQL updates for passwords and for opening or freezing an account. Opening and freezing
 * always set isopen and state together, so the two columns move as a pair. Text placed into SQL
 * has single quotes doubled and null treated as empty, while integer ids are formatted straight
 * in.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate;

using Castle.ActiveRecord.Queries;
using Expression = NHibernate.Criterion.Expression;
using Order = NHibernate.Criterion.Order;

namespace BizCom
{
    /// <summary>
    /// 用户
    /// </summary>
    [ActiveRecord("CE_ErpUser")]
    public class CeErpUser : ComBase<CeErpUser>
    {
        #region fields
        private CeErpUserInfo _person;
        [PrimaryKey(PrimaryKeyType.Native)]
        public Int32 ID { get; set; }

        /// <summary>
        /// Person is loaded through InfoID, but with Insert and Update false it is never written;
        /// the InfoID property is what stores the column. A missing info row leaves Person null
        /// instead of failing, and nothing cascades to CeErpUserInfo.
        /// </summary>
        [BelongsTo("InfoID", Insert = false, NotFoundBehaviour = NotFoundBehaviour.Ignore, Cascade = CascadeEnum.None, Update = false)]
        public CeErpUserInfo Person
        {
            get { return _person; }
            set { _person = value; }
        }
        [Property()]
        public int InfoID
        {
            get { return _infoID; }
            set { _infoID = value; }
        }
        [Property()]
        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }
        [Property()]
        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }
        [Property()]
        public DateTime? CreateTime { get; set; }
        [Property()]
        public DateTime? PreLoginTime { get; set; }
        [Property()]
        public DateTime? CurLoginTime { get; set; }
        [Property()]
        public string LoginIP
        {
            get { return _loginIP; }
            set { _loginIP = value; }
        }
        /// <summary>
        /// 登陆票证
        /// </summary>
        [Property()]
        public string Ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }
        /// <summary>
        /// 0:正常 1：冻结（禁止登陆）  
        /// </summary>
        [Property()]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// 作战室
        /// </summary>
        [Property()]
        public string Station
        {
            get { return _station; }
            set { _station = value; }
        }
        [Property()]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        [Property()]
        public int isApp
        {
            get { return _isApp; }
            set { _isApp = value; }
        }
        [Property()]
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        /// <summary>
        /// 是否开放：开放表示已有密码，否则没有初始密码，不允许登录
        /// </summary>
        [Property()]
        public bool isOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        /// <summary>
        /// 店铺权限 
        /// </summary>
        [Property()]
        public string pemShop
        {
            get { return _pemShop; }
            set { _pemShop = value; }
        }
        /// <summary>
        /// 设计权限
        /// </summary>
        [Property()]
        public string pemDesign
        {
            get { return _pemDesign; }
            set { _pemDesign = value; }
        }
        /// <summary>
        /// 供应商权限
        /// </summary>
        [Property()]
        public string pemVend
        {
            get { return _pemVend; }
            set { _pemVend = value; }
        }
        /// <summary>
        /// 物流权限
        /// </summary>
        [Property()]
        public string pemLogistics
        {
            get { return _pemLogistics; }
            set { _pemLogistics = value; }
        }
        /// <summary>
        /// 0：单次登陆，1，多次登陆
        /// </summary>
        [Property()]
        public int IsMultiLogin
        {
            get { return _isMultiLogin; }
            set { _isMultiLogin = value; }
        }
        [Property()]
        public DateTime? OnDutyTime { get; set; }
        [Property()]
        public string TeamIds
        {
            get { return _teamIds; }
            set { _teamIds = value; }
        }
        [Property()]
        public string TeamNames
        {
            get { return _teamNames; }
            set { _teamNames = value; }
        }
        [Property()]
        public DateTime? OffDutyTime { get; set; }
        /// <summary>
        /// 快递权限
        /// </summary>
        [Property()]
        public string pemExpress
        {
            get { return _pemExpress; }
            set { _pemExpress = value; }
        }
        /// <summary>
        /// 管理组织ID
        /// </summary>
        [Property()]
        public string ManageOrgIds
        {
            get { return _manageOrgIds; }
            set { _manageOrgIds = value; }
        }
        #endregion

        #region base
        /// <summary>
        /// Defaults are state 0 and isOpen false, so a new user saved without changes is in the
        /// normal state listed on State but not opened.
        /// </summary>
        private int _infoID = 0;
        private string _account = "";
        private string _passWord = "";
        private string _loginIP = "";
        private string _ticket = "";
        private int _state = 0;
        private string _station = "";
        private string _Name = "";
        private int _isApp = 0;
        private string _Code = "";
        private bool _isOpen = false;
        private string _pemShop = "";
        private string _pemDesign = "";
        private string _pemVend = "";
        private string _pemLogistics = "";
        private int _isMultiLogin = 0;
        private string _teamIds = "";
        private string _teamNames = "";
        private string _pemExpress = "";
        private string _manageOrgIds = "";
        #endregion

        #region method

        #region get
        /// <summary>
        /// 获取数据
        /// </summary>
        public static CeErpUser GetByUserName(string username)
        {
            // Expression.Sql inserts the raw fragment, so Name here is the database column. Quote
            // doubling turns a'b into 'a''b', and a null name searches for an empty Name.
            CeErpUser model = FindFirst(Expression.Sql(string.Format("Name='{0}' ", (username ?? "").Replace("'", "''"))));

            return model;

        }
        /// <summary>
        /// 获取数据
        /// </summary>
        public static CeErpUser Get(int uId, string pwd)
        {
            // HQL with positional parameters binds uId and pwd as values instead of splicing them
            // into the text. The stored PassWord must equal pwd exactly as given.
            SimpleQuery q = new SimpleQuery(typeof(CeErpUser), "from CeErpUser user where user.ID = ? and user.PassWord = ?", uId, pwd);
            CeErpUser[] us = (CeErpUser[])ActiveRecordBase.ExecuteQuery(q);
            // Returns the first match, or null when there is none; with ID as the key, there is at
            // most one match.
            if (us.Length > 0) return us[0];
            else return null;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public static CeErpUser GetUserByCookie(string account, string ticket)
        {
            // Account and Ticket must both match. A null in either is searched as an empty string,
            // so a user whose Ticket is empty matches an empty ticket.
            CeErpUser model = FindFirst(Expression.Sql(string.Format("Account='{0}'  and Ticket='{1}'", (account ?? "").Replace("'", "''"), (ticket ?? "").Replace("'", "''"))));

            return model;

        }
        /// <summary>
        /// 通过登陆账号密码获取
        /// </summary>
        public static CeErpUser GetByLogin(string account, string pwd)
        {
            // Uses the same quoting as the other lookups, and the password is compared as stored,
            // with no transformation applied here.
            return FindFirst(Expression.Sql(string.Format("Account='{0}' and PassWord='{1}' ", (account ?? "").Replace("'", "''"), (pwd ?? "").Replace("'", "''"))));
        }

        #endregion

        /// <summary>
        /// 重置密码
        /// </summary>
        public static void ResetPwd(int id, string pwd)
        {
            // Sets the password of the row with this id. pwd is written as given, and null becomes
            // an empty password.
            string strSql = "update ce_erpuser set password='" + (pwd ?? "").Replace("'", "''") + "' where id=" + id;

            ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        public static void ResetPersonPwd(int pId, string pwd)
        {
            // Keys on infoid instead of id, so every user row linked to that info record gets the
            // new password.
            string strSql = "update ce_erpuser set password='" + (pwd ?? "").Replace("'", "''") + "' where infoid=" + pId;

            ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 开通
        /// </summary>
        public static void OpenAccount(int uid, string pwd)
        {
            StringBuilder strSql = new StringBuilder();
            // T-SQL branch: when the user's password is still empty, the first update also stores
            // pwd; otherwise only isopen and state change and the existing password is kept. For
            // example, uid 5 with password '' gets pwd, while uid 5 with a password keeps it.
            strSql.AppendFormat("if (select count(0) from ce_erpuser where id={0} and password='')>0 begin ", uid);
            strSql.AppendFormat(" update ce_erpuser set isopen=1,state=0,password='{1}' where id={0} ", uid, (pwd ?? "").Replace("'", "''"));
            strSql.Append(" end else begin ");
            // Only {0} appears in this format, so the extra pwd argument is ignored.
            strSql.AppendFormat(" update ce_erpuser set isopen=1,state=0 where id={0} ", uid, pwd);
            strSql.Append(" end ");

            ExecuteNonQuery(strSql.ToString());
        }
        /// <summary>
        /// 冻结
        /// </summary>
        public static void FreezeAccount(int uid)
        {
            // The reverse of OpenAccount: it sets isopen to 0 and state to 1, the frozen value
            // listed on State, and leaves the password as it is.
            string strSql = "update ce_erpuser set isopen=0,state=1 where id=" + uid;

            ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 真实删除人员
        /// </summary>
        public static int RealDel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            // The info row is deleted first because its id is found through ce_erpuser.infoid;
            // deleting the user first would leave the subquery with nothing to find. Both
            // statements go in one batch.
            strSql.AppendFormat("delete ce_erpuserinfo where id in(select infoid from ce_erpuser where id={0});", id);
            strSql.AppendFormat("delete from ce_erpuser where id={0};", id);
            // Returns whatever ExecuteNonQuery reports for the whole two-statement batch.
            return ExecuteNonQuery(strSql.ToString());
        }
        /// <summary>
        /// 查询是否在职
        /// </summary>
        public static int IsOnDuty(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select OnDuty from view_ErpUser where id = {0};", id);
            // Reads OnDuty from view_ErpUser rather than the mapped table, and a null scalar
            // converts to 0.
            return Convert.ToInt32(ExecuteScalar(strSql.ToString()));
        }
        #endregion
    }
}
