/*
 * Maps CE_ErpUserInfo rows, which hold a person's profile, contacts, platform handles, duty flags
 * and order counters, and adds static procedures that change account state across related tables
 * with raw SQL batches. One integer ties the records together: it is the profile's id, the
 * personid in ce_erpuser, the id in ce_erpperson and the PersonID in ce_erppersonpost. OpenAccount
 * creates or re-enables the login row and sets isopen; FreezeAccount clears isopen and disables
 * the login. Del flags the profile and disables the login, and RealDel deletes the person, login
 * and post-link rows. In these batches ce_erpuser.state is set to 0 when enabling and to 1 when
 * disabling.
 */
namespace BizCom
{
    /// <summary>
    /// CE_ErpUserInfo 表活动记录模型
    /// </summary>
    [Castle.ActiveRecord.ActiveRecord("CE_ErpUserInfo")]
    public class CeErpUserInfo : ComBase<CeErpUserInfo>
    {

        #region 构造/析构函数
        /// <summary>
        /// Public parameterless constructor, which NHibernate uses to build loaded profiles.
        /// </summary>
        public CeErpUserInfo() { }
        #endregion

        #region 静态过程
        /// <summary>
        /// Sends one batch. First it sets state=1 on every ce_erpuser row whose personid is id,
        /// then it sets isdel=1 on the profile whose id and code both match. Returns what
        /// ExecuteNonQuery reports for the batch. Example: Del(5, "A01") disables person 5's login
        /// and flags profile 5 when its code is "A01".
        /// </summary>
        public static int Del(object id, string code)
        {
            // Reassigning the object parameter to the converted int means the later {0} writes a
            // plain integer. Input that cannot be converted throws before any SQL is built.
            id = System.Convert.ToInt32(id);
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("update ce_erpuser set state=1 where personid={0} ;", id);
            // Single quotes in code are doubled so the value stays inside the SQL string literal,
            // so O'Neil is written as O''Neil. A null code becomes an empty string.
            strb.AppendFormat("update ce_erpuserinfo set isdel=1 where id={0} and code='{1}' ;", id, (code ?? "").Replace("'", "''"));
            return ExecuteNonQuery(strb.ToString());
        }
        /// <summary>
        /// Deletes post links, then the login account, then the person row, all keyed by the same
        /// id, in one batch. The ce_erpuserinfo row is not part of this batch.
        /// </summary>
        public static int RealDel(object id)
        {
            id = System.Convert.ToInt32(id);
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("delete from ce_erppersonpost where PersonID={0} ;", id);
            strb.AppendFormat("delete from ce_erpuser where personid={0} ;", id);
            strb.AppendFormat("delete from ce_erpperson where id={0} ;", id);
            return ExecuteNonQuery(strb.ToString());
        }
        /// <summary>
        /// Marks the profile open and then makes sure a login exists. If ce_erpuser has no row for
        /// the person, one is inserted from ce_erpperson, with the person's Code as account, pwd as
        /// password and getdate() as createtime. Otherwise the existing rows get state=0 and their
        /// passwords stay unchanged. Example: the first call for person 12 inserts an account,
        /// while a call after FreezeAccount only re-enables it and ignores the new pwd.
        /// </summary>
        public static void OpenAccount(object pId, string pwd)
        {
            pId = System.Convert.ToInt32(pId);
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("update ce_erpuserinfo set isopen=1 where id={0} ;", pId);
            // count(0)<1 is true only when no ce_erpuser row exists for the person. The leading
            // spaces in the next fragments keep the keywords from running into the text before
            // them.
            strb.AppendFormat("if (select count(0) from ce_erpuser where PersonID={0})<1 ",pId);
            // begin and end wrap each branch, so the insert belongs only to the if branch and the
            // update only to the else branch.
            strb.AppendFormat(" begin ");
            // INSERT ... SELECT inserts nothing when no ce_erpperson row has this ID, and then no
            // account is created even though isopen was already set. The password is quote-doubled
            // like code in Del, and a null pwd becomes empty.
            strb.AppendFormat("insert into ce_erpuser(personid,account,password,createtime) select ID,Code,'{1}',getdate() from ce_erpperson where ID={0} ;", pId, (pwd ?? "").Replace("'", "''"));
            strb.AppendFormat(" end ");
            strb.AppendFormat(" else ");
            strb.AppendFormat(" begin ");
            strb.AppendFormat("update ce_erpuser set state=0 where personID={0} ;", pId);
            strb.AppendFormat(" end ");
            // The whole batch, including the T-SQL IF, is sent in a single TransExecuteNonQuery
            // call, and no result is returned.
            TransExecuteNonQuery(strb.ToString());
        }
        /// <summary>
        /// Sets isopen=0 on the profile and state=1 on the login rows. The account and password
        /// rows stay, so a later OpenAccount takes its update branch instead of inserting.
        /// </summary>
        public static void FreezeAccount(object pId)
        {
            pId = System.Convert.ToInt32(pId);
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("update ce_erpuserinfo set isopen=0 where id={0} ;", pId);
            strb.AppendFormat("update ce_erpuser set state=1 where personid={0} ;", pId);
            // Calls DbConn.ExecuteNonQuery directly instead of the helpers the other procedures
            // use, and discards the result.
            DbConn.ExecuteNonQuery(strb.ToString());
        }
        #endregion

        #region 属性定义

        /// <summary>人员ID
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：int  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.PrimaryKey(Castle.ActiveRecord.PrimaryKeyType.Native)]
        public int ID { get; set; }


        /// <summary>
        /// Like every string field here, it defaults to "" so a new profile never returns null.
        /// </summary>
        private string _nickName = "";
        /// <summary>昵称
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string NickName { get { return _nickName; } set { _nickName = value; } }


        private string _picture = "";
        /// <summary>头像
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Picture { get { return _picture; } set { _picture = value; } }


        private string _sex = "";
        /// <summary>性别
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Sex { get { return _sex; } set { _sex = value; } }


        /// <summary>
        /// Mobile and Mobile2 are separate free-text fields, and this class does not check their
        /// format.
        /// </summary>
        private string _mobile = "";
        /// <summary>手机号：
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Mobile { get { return _mobile; } set { _mobile = value; } }


        private string _mobile2 = "";
        /// <summary>备用手机号：
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Mobile2 { get { return _mobile2; } set { _mobile2 = value; } }


        private string _phone = "";
        /// <summary>座机号码：
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Phone { get { return _phone; } set { _phone = value; } }


        private string _email = "";
        /// <summary>邮箱地址：
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Email { get { return _email; } set { _email = value; } }


        private string _carNumber = "";
        /// <summary>车牌号
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string CarNumber { get { return _carNumber; } set { _carNumber = value; } }


        /// <summary>
        /// Stored as free text; this class does not check its format.
        /// </summary>
        private string _identityCard = "";
        /// <summary>身份证：
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string IdentityCard { get { return _identityCard; } set { _identityCard = value; } }


        private string _party = "";
        /// <summary>政治面貌
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Party { get { return _party; } set { _party = value; } }


        private string _address = "";
        /// <summary>居住地址
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Address { get { return _address; } set { _address = value; } }


        /// <summary>出生日期
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【否】</para>
        /// <para>类型：DateTime  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public System.DateTime? BirthDay { get; set; }


        /// <summary>入职日期
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【否】</para>
        /// <para>类型：DateTime  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public System.DateTime? EnterTime { get; set; }


        /// <summary>离职时间
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【否】</para>
        /// <para>类型：DateTime  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public System.DateTime? LeaveTime { get; set; }


		/// <summary>
		/// This maps the isdel column, which Del sets to 1 in raw SQL; here it is a bool that
		/// defaults to false.
		/// </summary>
		private bool _isDel = false;
        /// <summary>是否离职了
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：Boolean  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public bool isDel { get { return _isDel; } set { _isDel = value; } }


		/// <summary>
		/// Separate from the ce_erpuser state that the procedures above change; none of them write
		/// this column.
		/// </summary>
		private int _state = 0;
        /// <summary>
        /// 账号状态: 0激活,1删除
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int State { get { return _state; } set { _state = value; } }


		/// <summary>
		/// Tb, Pdd, Jd and Ali are plain strings that default to "", and nothing here validates
		/// them.
		/// </summary>
		private string _tb = "";
        /// <summary>淘宝用户
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：String  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Tb { get { return _tb; } set { _tb = value; } }


		private string _pdd = "";
        /// <summary>拼多多
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：String  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Pdd { get { return _pdd; } set { _pdd = value; } }


		private string _jd = "";
        /// <summary>京东
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：String  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Jd { get { return _jd; } set { _jd = value; } }


		private string _ali = "";
        /// <summary>阿里
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：String  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Ali { get { return _ali; } set { _ali = value; } }


        /// <summary>
        /// Free text with a default of "", like the other handle fields.
        /// </summary>
        private string _ding = "";
        /// <summary>钉钉号
        /// <para>字段描述：</para>
        /// <para>主键：【否】  必填：【是】</para>
        /// <para>类型：string  长度：0</para>
        /// </summary>
		[Castle.ActiveRecord.Property]
        public string Ding { get { return _ding; } set { _ding = value; } }


		/// <summary>
		/// An int flag with a default of 0; nothing in this class changes it.
		/// </summary>
		private int _onDuty = 0;
        /// <summary>
        /// 是否在值班
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int OnDuty { get { return _onDuty; } set { _onDuty = value; } }


		/// <summary>
		/// Also an int flag with a default of 0, stored next to OnDuty but independent of it.
		/// </summary>
		private int _dayOrderReceive = 0;
        /// <summary>
        /// 是否在值班单键接单
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int DayOrderReceive { get { return _dayOrderReceive; } set { _dayOrderReceive = value; } }


		/// <summary>
		/// A double with a default of 0; this class neither computes it nor limits its range.
		/// </summary>
		private double _dayOrderPer = 0d;
        /// <summary>
        /// 每日接单百分比
        /// </summary>
		[Castle.ActiveRecord.Property]
        public double DayOrderPer { get { return _dayOrderPer; } set { _dayOrderPer = value; } }


		/// <summary>
		/// BeOnDuty, NoFinish, Total and Finalization are stored counts, and nothing in this class
		/// increments them or keeps them consistent with one another.
		/// </summary>
		private int _beOnDuty = 0;
        /// <summary>
        /// 已接值班订单
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int BeOnDuty { get { return _beOnDuty; } set { _beOnDuty = value; } }


		private int _noFinish = 0;
        /// <summary>
        /// 未完成订单
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int NoFinish { get { return _noFinish; } set { _noFinish = value; } }


		private int _total = 0;
        /// <summary>
        /// 已接订单总数
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int Total { get { return _total; } set { _total = value; } }


		private int _finalization = 0;
        /// <summary>
        /// 最终完结订单
        /// </summary>
		[Castle.ActiveRecord.Property]
        public int Finalization { get { return _finalization; } set { _finalization = value; } }
        #endregion
    }
}
