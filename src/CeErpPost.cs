/*
 * Maps rows of the CE_ErpPost table to objects through Castle ActiveRecord, and adds one static
 * helper that deletes a row with raw SQL. The mapped properties hold a post's name and code, its
 * owning organisation, sort order, default page and report, and per-order and per-day limits. Each
 * backing field starts at zero or an empty string, so a new instance never returns null text. Del
 * does not need a loaded instance: it works from the id alone and can be narrowed by organisation.
 */
namespace BizCom
{
    /// <summary>
    /// CE_ErpPost 表活动记录模型
    /// </summary>
    [Castle.ActiveRecord.ActiveRecord("CE_ErpPost")]
    public class CeErpPost : ComBase<CeErpPost>
    {

        #region 构造/析构函数
        /// <summary>
        /// Public parameterless constructor, which NHibernate uses to build instances when it loads
        /// rows.
        /// </summary>
        public CeErpPost() { }
		/// <summary>
		/// Deletes one post by id and returns what ExecuteNonQuery reports. When oId is positive,
		/// the delete also requires OrgID to match, so a post belonging to another organisation is
		/// left alone and nothing is deleted. A zero or negative oId drops that check. Example:
		/// Del("7", 3) deletes only where id=7 and OrgID=3, while Del("7", 0) deletes id 7 whatever
		/// its OrgID.
		/// </summary>
		public static int Del(object id, int oId)
		{
            // Converting first means only an integer is written into the SQL text. Input that
            // cannot be converted makes Convert.ToInt32 throw before any statement runs, and a
            // null object becomes 0.
            id = System.Convert.ToInt32(id);
            if(oId>0)
                return ExecuteNonQuery("delete from ce_erppost where id=" + id + " and OrgID=" + oId);
            else
                return ExecuteNonQuery("delete from ce_erppost where id=" + id);
        }
		#endregion

		#region 属性定义

		/// <summary>职位ID
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.PrimaryKey(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID { get; set; }


		/// <summary>
		/// Starting at "" means Name reads as empty rather than null until it is set or loaded.
		/// </summary>
		private string _name = "";
		/// <summary>名称
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：string  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string Name { get { return _name; } set { _name = value; } }


		/// <summary>
		/// This is the column Del filters on when its oId argument is positive.
		/// </summary>
		private int _orgID = 0;
		/// <summary>职位关联的部门ID
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int OrgID { get { return _orgID; } set { _orgID = value; } }


		/// <summary>
		/// Plain int with a default of 0; nothing in this class orders posts by it.
		/// </summary>
		private int _sort = 0;
		/// <summary>排序
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int Sort { get { return _sort; } set { _sort = value; } }


		private int _defaultPageModuleID = 0;
		/// <summary>默认进入页面
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int DefaultPageModuleID { get { return _defaultPageModuleID; } set { _defaultPageModuleID = value; } }


		private int _indexPageReport = 0;
		/// <summary>进入页面时加载的报表
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int IndexPageReport { get { return _indexPageReport; } set { _indexPageReport = value; } }


		private string _code = "";
		/// <summary>岗位编号
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：String  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public string Code { get { return _code; } set { _code = value; } }


		/// <summary>
		/// Stored as a plain int; nothing in this class checks orders against this limit.
		/// </summary>
		private int _orderAmountLimit = 0;
		/// <summary>订单最高接单数额
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int OrderAmountLimit { get { return _orderAmountLimit; } set { _orderAmountLimit = value; } }


		/// <summary>
		/// Like OrderAmountLimit, this is only stored here and is compared against nothing in this
		/// class.
		/// </summary>
		private int _orderDesignLimit = 0;
		/// <summary>订单最高设计费
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int OrderDesignLimit { get { return _orderDesignLimit; } set { _orderDesignLimit = value; } }


		/// <summary>
		/// Defaults to 0 for a new post; no code here counts a day's orders against it.
		/// </summary>
		private int _dayOrderLimit = 0;
		/// <summary>每日接单限额
		/// <para>字段描述：</para>
		/// <para>主键：【否】  必填：【是】</para>
		/// <para>类型：int  长度：0</para>
		/// </summary>
		[Castle.ActiveRecord.Property]
		public int DayOrderLimit { get { return _dayOrderLimit; } set { _dayOrderLimit = value; } }
		#endregion
	}
}
