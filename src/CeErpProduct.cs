/*
 * Maps CE_ErpProduct rows to objects through Castle ActiveRecord and adds static helpers to delete
 * and look up products. Lookups work in two ways. GetById and GetByName return one mapped object
 * through NHibernate criteria that name a property. Get runs raw SQL and returns an untyped
 * DataTable of every row. Del bypasses the mapping and deletes by numeric id. The properties cover
 * classification, names, size, weight, pictures, prices, lock and disable flags, audit fields and
 * a uuid. String fields default to "" and numeric fields to zero.
 */
namespace BizCom
{
    /// <summary>
    /// CE_ErpProduct 表活动记录模型
    /// </summary>
    [Castle.ActiveRecord.ActiveRecord("CE_ErpProduct")]
    public class CeErpProduct : ComBase<CeErpProduct>
    {

        #region 构造/析构函数
        /// <summary>
        /// Public parameterless constructor, which NHibernate uses to build a product for each
        /// loaded row.
        /// </summary>
        public CeErpProduct() { }
        /// <summary>
        /// Deletes the product with the given id and discards the affected-row count, so the caller
        /// cannot tell whether a row existed. The id is converted first, so a non-numeric value
        /// throws before the statement is built and a null id becomes id=0.
        /// </summary>
        public static void Del(object id)
        {
            var strb = new System.Text.StringBuilder();
            // The id is concatenated before AppendFormat sees the string, so AppendFormat only
            // appends here. The text has no braces, because the integer cannot add any.
            strb.AppendFormat("delete from CE_ErpProduct where id=" + System.Convert.ToInt32(id) + "");
            ExecuteNonQuery(strb.ToString());
        }
        /// <summary>
        /// Returns the first product whose mapped ID property equals id. The string "ID" is a
        /// property name that NHibernate resolves, so it must match the property below.
        /// </summary>
        public static CeErpProduct GetById(int id)
        {
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("ID", id));
        }
        /// <summary>
        /// Returns every product row as a DataTable, sorted by PTypeId and then ID. The asc keyword
        /// applies only to ID, and PTypeId uses the default ascending order, so products of one
        /// category come out together.
        /// </summary>
        public static System.Data.DataTable Get()
        {
            // select * returns the table's own columns, which can differ from the mapped
            // properties, so callers read DataTable columns by their database names.
            string sql = "select * from CE_ErpProduct order by PTypeId,ID asc";
            // Only the first table of the DataSet is used, since the query yields a single result
            // set.
            return DbConn.ExecuteDataset(sql).Tables[0];
        }
        /// <summary>
        /// Despite its name, this matches the argument against the uuid property, not a name field,
        /// and returns the first product whose uuid is equal.
        /// </summary>
        public static CeErpProduct GetByName(string name)
        {
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("uuid", name));
        }
        #endregion

        #region 属性定义

        /// <summary>
        /// 主键ID
        /// </summary>
        [Castle.ActiveRecord.PrimaryKey(Castle.ActiveRecord.PrimaryKeyType.Native)]
        public int ID { get; set; }


        /// <summary>
        /// Stored as an int code; nothing in this class limits it to the values the summary lists.
        /// </summary>
        private int _pCategory = 0;
        /// <summary>
        /// 分类 0 常规商品 1 促销商品 2 体验商品
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int PCategory { get { return _pCategory; } set { _pCategory = value; } }


        /// <summary>
        /// Setting PCategory does not update this text, so callers that change one must write both.
        /// </summary>
        private string _pCategoryText = "";
        /// <summary>
        /// 分类文本，冗余字段
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PCategoryText { get { return _pCategoryText; } set { _pCategoryText = value; } }


        /// <summary>
        /// The parent category id is a string, like PTypeId, rather than an int.
        /// </summary>
        private string _pSupTypeId = "";
        /// <summary>
        /// 产品上级分类编号
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PSupTypeId { get { return _pSupTypeId; } set { _pSupTypeId = value; } }


        private string _pSupType = "";
        /// <summary>
        /// 产品上级分类
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PSupType { get { return _pSupType; } set { _pSupType = value; } }


        /// <summary>
        /// Get sorts rows by this column first, before ID.
        /// </summary>
        private string _pTypeId = "";
        /// <summary>
        /// 产品分类编号
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PTypeId { get { return _pTypeId; } set { _pTypeId = value; } }


        private string _pType = "";
        /// <summary>
        /// 产品分类
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PType { get { return _pType; } set { _pType = value; } }


        /// <summary>
        /// Stored as given; this class neither checks nor generates the SPU value.
        /// </summary>
        private string _spu = "";
        /// <summary>
        /// SPU号
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Spu { get { return _spu; } set { _spu = value; } }


        private string _pNo = "";
        /// <summary>
        /// 产品编号
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PNo { get { return _pNo; } set { _pNo = value; } }


        private string _pName = "";
        /// <summary>
        /// 产品名称
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PName { get { return _pName; } set { _pName = value; } }


        private string _shortName = "";
        /// <summary>
        /// 商品简称
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string ShortName { get { return _shortName; } set { _shortName = value; } }


        private string _pNum = "";
        /// <summary>
        /// 产品货号
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PNum { get { return _pNum; } set { _pNum = value; } }


        private string _pMaterial = "";
        /// <summary>
        /// 产品材质
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PMaterial { get { return _pMaterial; } set { _pMaterial = value; } }


        private string _pCraft = "";
        /// <summary>
        /// 产品工艺
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PCraft { get { return _pCraft; } set { _pCraft = value; } }


        /// <summary>
        /// An int used as a yes/no flag, defaulting to 0 for a new product.
        /// </summary>
        private int _isAutoDistribute = 0;
        /// <summary>
        /// 该产品订单是否自动分配
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int IsAutoDistribute { get { return _isAutoDistribute; } set { _isAutoDistribute = value; } }


        /// <summary>
        /// Another int flag with a default of 0; this class does not check it when design fees are
        /// entered.
        /// </summary>
        private int _isNeedDesignPrice = 0;
        /// <summary>
        /// 设计后是否需要录入设计费
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int IsNeedDesignPrice { get { return _isNeedDesignPrice; } set { _isNeedDesignPrice = value; } }


        /// <summary>
        /// Chang, Kuang and Gao are stored as they are given. Setting them does not change MianJi
        /// or TiJi, because area and volume are separate stored values that this class does not
        /// compute.
        /// </summary>
        private double _chang = 0.0;
        /// <summary>
        /// 长(MM)
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double Chang { get { return _chang; } set { _chang = value; } }


        private double _kuang = 0.0;
        /// <summary>
        /// 宽(MM)
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double Kuang { get { return _kuang; } set { _kuang = value; } }


        private double _gao = 0.0;
        /// <summary>
        /// 高(MM)
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double Gao { get { return _gao; } set { _gao = value; } }


        /// <summary>
        /// The unit is free text stored next to the size values, and nothing here converts between
        /// units.
        /// </summary>
        private string _chiCunUnit = "";
        /// <summary>
        /// 尺寸单位
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string ChiCunUnit { get { return _chiCunUnit; } set { _chiCunUnit = value; } }


        /// <summary>
        /// Set independently of the three dimensions; a product can hold an area that does not
        /// equal Chang times Kuang.
        /// </summary>
        private double _mianJi = 0.0;
        /// <summary>
        /// 面积
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double MianJi { get { return _mianJi; } set { _mianJi = value; } }


        /// <summary>
        /// Free text like ChiCunUnit; MianJi is only meaningful together with this unit.
        /// </summary>
        private string _mianJiUnit = "";
        /// <summary>
        /// 面积单位
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string MianJiUnit { get { return _mianJiUnit; } set { _mianJiUnit = value; } }


        private double _tiJi = 0.0;
        /// <summary>
        /// 体积
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double TiJi { get { return _tiJi; } set { _tiJi = value; } }


        /// <summary>
        /// The volume unit is stored as text and is never used to convert TiJi.
        /// </summary>
        private string _tiJiUnit = "";
        /// <summary>
        /// 体积单位
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string TiJiUnit { get { return _tiJiUnit; } set { _tiJiUnit = value; } }


        private double _weight = 0.0;
        /// <summary>
        /// 重量
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double Weight { get { return _weight; } set { _weight = value; } }


        /// <summary>
        /// Pairs with Weight; both are stored as given, with no conversion.
        /// </summary>
        private string _weightUnit = "";
        /// <summary>
        /// 重量单位
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string WeightUnit { get { return _weightUnit; } set { _weightUnit = value; } }


        private string _color = "";
        /// <summary>
        /// 颜色
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Color { get { return _color; } set { _color = value; } }


        private string _spec = "";
        /// <summary>
        /// 规格
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Spec { get { return _spec; } set { _spec = value; } }


        private string _stockUnit = "";
        /// <summary>
        /// 库存单位
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string StockUnit { get { return _stockUnit; } set { _stockUnit = value; } }


        /// <summary>
        /// Both picture fields hold path strings only; this class does not load or check the files.
        /// </summary>
        private string _logoPicPath = "";
        /// <summary>
        /// 产品缩略图
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string LogoPicPath { get { return _logoPicPath; } set { _logoPicPath = value; } }


        private string _picPath = "";
        /// <summary>
        /// 产品图
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string PicPath { get { return _picPath; } set { _picPath = value; } }


        /// <summary>
        /// EvmeVexPrice, ChengBenPrice and DiaoPaiPrice are independent doubles, and this class
        /// keeps no rule relating them.
        /// </summary>
        private double _evmeVexPrice = 0.0;
        /// <summary>
        /// 内部价格
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double EvmeVexPrice { get { return _evmeVexPrice; } set { _evmeVexPrice = value; } }


        private double _chengBenPrice = 0.0;
        /// <summary>
        /// 成本价格
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double ChengBenPrice { get { return _chengBenPrice; } set { _chengBenPrice = value; } }


        private double _diaoPaiPrice = 0.0;
        /// <summary>
        /// 零售/淘宝价格
        /// </summary>
        [Castle.ActiveRecord.Property]
        public double DiaoPaiPrice { get { return _diaoPaiPrice; } set { _diaoPaiPrice = value; } }


        /// <summary>
        /// An int state code with a default of 0; nothing here restricts it to the two values in
        /// the summary.
        /// </summary>
        private int _isLock = 0;
        /// <summary>
        /// 锁定状态 0 正常 1 仅可使用历史版本，禁止被抓单
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int IsLock { get { return _isLock; } set { _isLock = value; } }


        /// <summary>
        /// Marks the product disabled without removing the row, unlike Del, which deletes it.
        /// </summary>
        private int _isDel = 0;
        /// <summary>
        /// 禁用状态 0 正常 1 永久禁用
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int IsDel { get { return _isDel; } set { _isDel = value; } }


        private string _remark = "";
        /// <summary>
        /// 描述
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Remark { get { return _remark; } set { _remark = value; } }


        /// <summary>
        /// The creator and editor fields are not filled in automatically here; callers set them
        /// before saving.
        /// </summary>
        private int _createUid = 0;
        /// <summary>
        /// 添加人ID
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int CreateUid { get { return _createUid; } set { _createUid = value; } }


        /// <summary>
        /// CreateTime, just below, is a non-nullable DateTime, so an instance that never sets it
        /// carries DateTime.MinValue. UpdateTime behaves the same way.
        /// </summary>
        private string _createUserName = "";
        /// <summary>
        /// 添加人
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string CreateUserName { get { return _createUserName; } set { _createUserName = value; } }


        /// <summary>
        /// 添加时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public System.DateTime CreateTime { get; set; }

        /// <summary>
        /// Defaults to 0 until a caller records an editor.
        /// </summary>
        private int _updateUid = 0;
        /// <summary>
        /// 编辑人ID
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int UpdateUid { get { return _updateUid; } set { _updateUid = value; } }


        private string _updateUserName = "";
        /// <summary>
        /// 编辑人
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string UpdateUserName { get { return _updateUserName; } set { _updateUserName = value; } }


        /// <summary>
        /// 编辑时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public System.DateTime UpdateTime { get; set; }

        /// <summary>
        /// An int flag, 0 or 1 by the summary, with a default of 0.
        /// </summary>
        private int _isAllDesignerSelect = 0;
        /// <summary>
        /// 是否支持设计师双选 0 否，1 是
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int IsAllDesignerSelect { get { return _isAllDesignerSelect; } set { _isAllDesignerSelect = value; } }


        /// <summary>
        /// Held as a raw string; this class neither parses nor validates the JSON.
        /// </summary>
        private string _formJson = "";
        /// <summary>
        /// 设计师填写的表单项
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string FormJson { get { return _formJson; } set { _formJson = value; } }


        /// <summary>
        /// GetByName searches on this property by its lowercase name through Restrictions.Eq, so
        /// renaming the property breaks that lookup.
        /// </summary>
        private string _uuid = "";
        /// <summary>
        /// 模型对应关系
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string uuid { get { return _uuid; } set { _uuid = value; } }
        #endregion
    }
}
