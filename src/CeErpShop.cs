/*
 * Maps CE_ErpShop rows through Castle ActiveRecord. Three static finders look up a shop by
 * ShopName, by AppSecret or by id using NHibernate criteria, and Del removes a row by numeric id
 * with raw SQL. Besides display data, a row holds link fields (refresh_token, taobao_user_nick,
 * taobao_user_id), an isTmc flag, a design app id and secret, and an orderAudit flag. Despite
 * their names, GetShopIdByName and GetShopIdByCode return the whole shop object, not an id.
 */
namespace BizCom
{
    /// <summary>
    /// CE_ErpShop 表活动记录模型
    /// </summary>
    [Castle.ActiveRecord.ActiveRecord("CE_ErpShop")]
    public class CeErpShop : ComBase<CeErpShop>
    {

        #region 构造/析构函数
        /// <summary>
        /// Public parameterless constructor, which NHibernate uses to build loaded shops.
        /// </summary>
        public CeErpShop() { }
        /// <summary>
        /// Converts id to an int, then deletes that row and discards the count. A non-numeric id
        /// throws before any SQL is built, and a null id becomes 0.
        /// </summary>
        public static void Del(object id)
        {
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("delete from CE_ErpShop where id=" + System.Convert.ToInt32(id) + "");
            ExecuteNonQuery(strb.ToString());
        }
        /// <summary>
        /// Matches the argument against ShopName, not the ComName property its parameter name
        /// suggests, and returns the first match.
        /// </summary>
        public static CeErpShop GetShopIdByName(string ComName)
        {
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("ShopName", ComName));
        }
        /// <summary>
        /// Matches the argument against the AppSecret property, which the summary below describes
        /// as an identity code.
        /// </summary>
        public static CeErpShop GetShopIdByCode(string ComCode)
        {
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("AppSecret", ComCode));
        }
        /// <summary>
        /// Returns the first shop whose id equals ShopId.
        /// </summary>
        public static CeErpShop GetShopById(int ShopId)
        {
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("id", ShopId));
        }
        #endregion

        #region 属性定义

        /// <summary>
        /// 主键ID
        /// </summary>
        [Castle.ActiveRecord.PrimaryKey(Castle.ActiveRecord.PrimaryKeyType.Native)]
        public int ID { get; set; }


        /// <summary>
        /// Defaults to 0 until a user is assigned.
        /// </summary>
        private int _userID = 0;
        /// <summary>
        /// 业务员ID
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int UserID { get { return _userID; } set { _userID = value; } }


        private string _comName = "";
        /// <summary>
        /// 公司
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string ComName { get { return _comName; } set { _comName = value; } }


        private string _leader = "";
        /// <summary>
        /// 店主
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Leader { get { return _leader; } set { _leader = value; } }


        /// <summary>
        /// Looked up by GetShopIdByCode, so two shops with the same value make that lookup return
        /// whichever comes first.
        /// </summary>
        private string _appSecret = "";
        /// <summary>
        /// 身份代号: 替代AppSecret
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string AppSecret { get { return _appSecret; } set { _appSecret = value; } }


        /// <summary>
        /// GetShopIdByName matches against this column.
        /// </summary>
        private string _shopName = "";
        /// <summary>
        /// 店铺简称
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string ShopName { get { return _shopName; } set { _shopName = value; } }


        private string _sName = "";
        /// <summary>
        /// 显示名称
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string SName { get { return _sName; } set { _sName = value; } }


        private string _shopType = "";
        /// <summary>
        /// 店铺类型
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string ShopType { get { return _shopType; } set { _shopType = value; } }


        /// <summary>
        /// Stored as an int, not a bool, so any value can be saved; nothing here restricts it to 0
        /// and 1.
        /// </summary>
        private int _state = 0;
        /// <summary>
        /// 状态: 0启用,1禁用
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int State { get { return _state; } set { _state = value; } }


        /// <summary>
        /// 创建时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public System.DateTime? AddTime { get; set; }

        /// <summary>
        /// Free text with a default of "".
        /// </summary>
        private string _summary = "";
        /// <summary>
        /// 备注
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Summary { get { return _summary; } set { _summary = value; } }


        /// <summary>
        /// Kept as a plain mapped string column next to the nickname and id fields.
        /// </summary>
        private string _refresh_token = "";
        /// <summary>
        /// 淘宝TOKEN
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string refresh_token { get { return _refresh_token; } set { _refresh_token = value; } }

        private string _taobao_user_nick = "";
        /// <summary>
        /// 淘宝会话昵称
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string taobao_user_nick { get { return _taobao_user_nick; } set { _taobao_user_nick = value; } }

        private string _taobao_user_id = "";
        /// <summary>
        /// 淘宝昵称ID
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string taobao_user_id { get { return _taobao_user_id; } set { _taobao_user_id = value; } }

        /// <summary>
        /// Defaults to false, so a new shop has the flag off until it is set.
        /// </summary>
        private bool _isTmc = false;
        /// <summary>
        /// 是否开启了TMC监听
        /// </summary>
        [Castle.ActiveRecord.Property]
        public bool isTmc { get { return _isTmc; } set { _isTmc = value; } }

        /// <summary>
        /// design_app_id and design_secret are stored as plain strings, and nothing in this class
        /// uses them.
        /// </summary>
        private string _design_app_id = "";
        /// <summary>
        /// 监听店铺设计APPID
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string design_app_id { get { return _design_app_id; } set { _design_app_id = value; } }

        private string _design_secret = "";
        /// <summary>
        /// 监听店铺SECRET
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string design_secret { get { return _design_secret; } set { _design_secret = value; } }

        /// <summary>
        /// Defaults to false, so a new shop does not require order audit until this is set.
        /// </summary>
        private bool _orderAudit = false;
        /// <summary>
        /// 该店铺订单需要审核
        /// </summary>
        [Castle.ActiveRecord.Property]
        public bool orderAudit { get { return _orderAudit; } set { _orderAudit = value; } }
        #endregion
    }
}
