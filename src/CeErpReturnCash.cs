/*
 * Maps CE_ErpReturnCash rows through Castle ActiveRecord. Rows are keyed by a native ID and can
 * also be looked up by the tid string. Each record holds amounts (price, payment, returnprice),
 * buyer and seller nicknames, applicant and verifier user ids, a cashstate integer, two nullable
 * timestamps, and remark, reason and image text. Del deletes by numeric id with raw SQL, while
 * GetByTid goes through NHibernate criteria. The lowercase property names are the strings
 * NHibernate resolves, so criteria must spell them the same way.
 */
namespace BizCom
{
    /// <summary>
    /// CE_ErpReturnCash 表活动记录模型
    /// </summary>
    [Castle.ActiveRecord.ActiveRecord("CE_ErpReturnCash")]
    public class CeErpReturnCash:ComBase<CeErpReturnCash>
    {

        #region 构造/析构函数
        /// <summary>
        /// Public parameterless constructor, which NHibernate uses when it loads records.
        /// </summary>
        public CeErpReturnCash() { }
        /// <summary>
        /// Deletes by numeric id after conversion; a non-numeric id throws first, a null id becomes
        /// 0, and the affected-row count is discarded.
        /// </summary>
        public static void Del(object id)
        {
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("delete from CE_ErpReturnCash where id=" + System.Convert.ToInt32(id) + "");
            ExecuteNonQuery(strb.ToString());
        }
        /// <summary>
        /// Returns the first record whose tid equals the argument. No ordering is given, so if
        /// several records share a tid, which one comes back is not fixed here.
        /// </summary>
        public static CeErpReturnCash GetByTid(string tid)
        {
            // "tid" is the property name handed to NHibernate and must match the tid property
            // below.
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("tid", tid));
        }
        #endregion

		#region 属性定义

		/// <summary>
		/// 主键ID
		/// </summary>
		[Castle.ActiveRecord.PrimaryKey(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID { get; set; }


		/// <summary>
		/// Defaults to "", so a new record's tid is never null.
		/// </summary>
		private string _tid = "";
		/// <summary>鍟嗗搧缂栧彿
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歴tring  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string tid { get { return _tid; } set { _tid = value; } }


		private string _rtype = "";
		/// <summary>鍟嗗搧绫诲瀷
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歴tring  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string rtype { get { return _rtype; } set { _rtype = value; } }


		/// <summary>
		/// price, payment and returnprice are independent doubles, and nothing in this class keeps
		/// any relation between them.
		/// </summary>
		private double _price = 0.00;
		/// <summary>鏀粯閲戦
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歞ouble  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public double price { get { return _price; } set { _price = value; } }


		/// <summary>涓嬪崟鏃堕棿
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歋ystem.DateTime  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public System.DateTime? created { get; set; }


		/// <summary>鎿嶄綔鏃堕棿
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歋ystem.DateTime  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public System.DateTime? verifytime { get; set; }


		/// <summary>
		/// created and verifytime, above, are nullable, so a record can be saved without either
		/// time being set.
		/// </summary>
		private string _buyer_nick = "";
		/// <summary>涔板
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歴tring  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string buyer_nick { get { return _buyer_nick; } set { _buyer_nick = value; } }


		private double _payment = 0.00;
		/// <summary>鍟嗗舵敮浠堕噾棰?
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歞ouble  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public double payment { get { return _payment; } set { _payment = value; } }


		/// <summary>
		/// Stored as given; this class does not compare it with price or payment.
		/// </summary>
		private double _returnprice = 0.00;
		/// <summary>閫€娆鹃噾棰?
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歞ouble  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public double returnprice { get { return _returnprice; } set { _returnprice = value; } }


		private string _con = "";
		/// <summary>澶囨敞
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歴tring  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string con { get { return _con; } set { _con = value; } }


		/// <summary>
		/// Defaults to 0 until a verifier id is set.
		/// </summary>
		private int _verifyuserid = 0;
		/// <summary>鏍稿鍛業D
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歩nt  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int verifyuserid { get { return _verifyuserid; } set { _verifyuserid = value; } }


		/// <summary>
		/// Defaults to 0 until an applicant id is set, like verifyuserid.
		/// </summary>
		private int _applyuserid = 0;
		/// <summary>鐢宠浜篒D
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歩nt  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int applyuserid { get { return _applyuserid; } set { _applyuserid = value; } }


		/// <summary>
		/// An int code with a default of 0; this class defines no meaning for any value.
		/// </summary>
		private int _cashstate = 0;
		/// <summary>鐘舵€?
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歩nt  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int cashstate { get { return _cashstate; } set { _cashstate = value; } }


		private string _seller_nick = "";
		/// <summary>鎿嶄綔瀹㈡埛
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歴tring  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string seller_nick { get { return _seller_nick; } set { _seller_nick = value; } }


		/// <summary>
		/// Has no summary; it is mapped like the others and defaults to "".
		/// </summary>
		private string _backreason = "";
		[Castle.ActiveRecord.Property]
		public string backreason { get { return _backreason; } set { _backreason = value; } }


		/// <summary>
		/// Holds a string only, and this class does not read or check any file behind it.
		/// </summary>
		private string _img = "";
		/// <summary>鍚庡彴涓婁紶鍥剧墖
		/// <para>瀛楁鎻忚堪锛?/para>
		/// <para>涓婚敭锛氥€愬惁銆? 蹇呭～锛氥€愬惁銆?/para>
		/// <para>绫诲瀷锛歴tring  闀垮害锛?</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string img { get { return _img; } set { _img = value; } }
		#endregion
	}
}
