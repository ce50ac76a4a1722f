/*
 * Maps CE_ErpProductHour rows to objects through Castle ActiveRecord. Each row ties a ProductID to
 * five integer time figures and to free-text material and craft entries, and a static Del removes
 * a row by numeric id with raw SQL. No mapped relation links ProductID to CeErpProduct, so loading
 * a row does not load the product.
 */
namespace BizCom
{
    /// <summary>
    /// CE_ErpProductHour 表活动记录模型
    /// </summary>
    [Castle.ActiveRecord.ActiveRecord("CE_ErpProductHour")]
    public class CeErpProductHour : ComBase<CeErpProductHour>
    {

        #region 构造/析构函数
        /// <summary>
        /// Public parameterless constructor, which NHibernate uses to build each loaded row.
        /// </summary>
        public CeErpProductHour() { }
        /// <summary>
        /// Converts id to an int before building the delete, so a non-numeric id throws and a null
        /// id targets id=0. The affected-row count is discarded.
        /// </summary>
        public static void Del(object id)
        {
            var strb = new System.Text.StringBuilder();
            strb.AppendFormat("delete from CE_ErpProductHour where id=" + System.Convert.ToInt32(id) + "");
            ExecuteNonQuery(strb.ToString());
        }
        #endregion

        #region 属性定义

        /// <summary>
        /// 主键ID
        /// </summary>
        [Castle.ActiveRecord.PrimaryKey(Castle.ActiveRecord.PrimaryKeyType.Native)]
        public int ID { get; set; }


        /// <summary>
        /// A plain int with no mapped relation, and nothing in this class checks that the product
        /// exists.
        /// </summary>
        private int _productID = 0;
        /// <summary>
        /// 商品ID
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int ProductID { get { return _productID; } set { _productID = value; } }


        /// <summary>
        /// The five time fields are ints that default to 0, and this class records no unit for
        /// them.
        /// </summary>
        private int _kfTime = 0;
        /// <summary>
        /// 开发时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int kfTime { get { return _kfTime; } set { _kfTime = value; } }


        private int _dsjTime = 0;
        /// <summary>
        /// 打版时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int dsjTime { get { return _dsjTime; } set { _dsjTime = value; } }


        private int _sjzTime = 0;
        /// <summary>
        /// 设计时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int sjzTime { get { return _sjzTime; } set { _sjzTime = value; } }


        private int _xdTime = 0;
        /// <summary>
        /// 修改时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int xdTime { get { return _xdTime; } set { _xdTime = value; } }


        private int _fhTime = 0;
        /// <summary>
        /// 复合时间
        /// </summary>
        [Castle.ActiveRecord.Property]
        public int fhTime { get { return _fhTime; } set { _fhTime = value; } }


        /// <summary>
        /// Free text with a default of ""; it is separate from the PMaterial property on the
        /// product.
        /// </summary>
        private string _material = "";
        /// <summary>
        /// 耗材
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Material { get { return _material; } set { _material = value; } }


        /// <summary>
        /// Free text like Material, stored per row and not copied from the product's PCraft.
        /// </summary>
        private string _craft = "";
        /// <summary>
        /// 工艺
        /// </summary>
        [Castle.ActiveRecord.Property]
        public string Craft { get { return _craft; } set { _craft = value; } }
        #endregion
    }
}
