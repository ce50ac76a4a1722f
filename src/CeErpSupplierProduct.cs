/*
 * Maps CE_ErpSupplierProduct, a supplier's price entry for a product, to an ActiveRecord entity.
 * SupplierID and ProductID are plain integer columns rather than mapped associations, so loading a
 * row brings no supplier or product object with it. Each property wraps a private field with a
 * default value, and the static Del removes a row by numeric ID with raw SQL.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;


namespace BizCom
{
    /// <summary>
    /// 供应商产品价格
    /// </summary>
    [ActiveRecord("CE_ErpSupplierProduct")]
    public class CeErpSupplierProduct : ComBase<CeErpSupplierProduct>
    {
        #region fields
        [PrimaryKey(PrimaryKeyType.Native)]
        public Int32 ID { get; set; }

        [Property()]
        public int SupplierID
        {
            get { return _supplierID; }
            set { _supplierID = value; }
        }
        [Property()]
        public int ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }
        /// <summary>
        /// 如果为套装，则加载该产品中的辅料工艺
        /// </summary>
        [Property()]
        public string ProductCrafts
        {
            get { return _productCrafts; }
            set { _productCrafts = value; }
        }
        /// <summary>
        /// MinNum and MaxNum are stored as given, and nothing in this class checks that MinNum is
        /// not above MaxNum.
        /// </summary>
        [Property()]
        public int MinNum
        {
            get { return _minNum; }
            set { _minNum = value; }
        }
        [Property()]
        public int MaxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }
        [Property()]
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        /// <summary>
        /// SizeL and SizeW are doubles with no unit or range enforced in this class.
        /// </summary>
        [Property()]
        public double SizeL
        {
            get { return _sizeL; }
            set { _sizeL = value; }
        }
        [Property()]
        public double SizeW
        {
            get { return _sizeW; }
            set { _sizeW = value; }
        }
        [Property()]
        public int Bsort
        {
            get { return _bsort; }
            set { _bsort = value; }
        }
        [Property()]
        public string Crafts
        {
            get { return _crafts; }
            set { _crafts = value; }
        }
        [Property()]
        public string ProductText
        {
            get { return _productText; }
            set { _productText = value; }
        }
        /// <summary>
        /// ProductText and ProductIds are free text, and this class neither parses them nor checks
        /// them against ProductID.
        /// </summary>
        [Property()]
        public string ProductIds
        {
            get { return _productIds; }
            set { _productIds = value; }
        }
        #endregion

        #region base
        /// <summary>
        /// New instances start with 0 for numbers and an empty string for text. Saving one without
        /// setting a field therefore writes those values rather than NULL.
        /// </summary>
        private int _supplierID = 0;
        private int _productID = 0;
        private string _productCrafts = "";
        private int _minNum = 0;
        private int _maxNum = 0;
        private string _area = "";
        private double _sizeL = 0;
        private double _sizeW = 0;
        private int _bsort = 0;
        private string _crafts = "";
        private string _productText = "";
        private string _productIds = "";
        #endregion

        #region method

        #region del
        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // The id is converted with Convert.ToInt64 first. A null id deletes where id=0, and a
            // non-numeric one throws FormatException before any SQL runs.
            strSql.AppendFormat("delete from CE_ErpSupplierProduct where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

        #endregion
    }
}
