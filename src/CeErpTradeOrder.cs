/*
 * Maps CE_ErpTradeOrder, the line items of an order, to an ActiveRecord entity keyed by the
 * caller-assigned string oid. Its tid is an ordinary string column rather than a mapped
 * association to CeErpTrade. Properties wrap private fields that default to empty strings, 0 or
 * false. Lookups go through GetByOid, and Del issues raw SQL after converting its argument to a
 * number.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate.Criterion;


namespace BizCom
{
    /// <summary>
    /// 订单商品表
    /// </summary>
    [ActiveRecord("CE_ErpTradeOrder")]
    public class CeErpTradeOrder : ComBase<CeErpTradeOrder>
    {
        #region fields
        /// <summary>
        /// tid is stored by value only, so loading a line item does not load a trade. The statement
        /// in CeErpTrade.Del touches only CE_ErpTrade, so it leaves these rows in place.
        /// </summary>
        [Property()]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        [Property()]
        public string buyer_nick
        {
            get { return _buyer_nick; }
            set { _buyer_nick = value; }
        }
        [Property()]
        public string refund_status
        {
            get { return _refund_status; }
            set { _refund_status = value; }
        }
        /// <summary>
        /// buyer_rate and seller_rate are per-line bools defaulting to false; the trade record
        /// keeps its own seller_rate separately.
        /// </summary>
        [Property()]
        public bool buyer_rate
        {
            get { return _buyer_rate; }
            set { _buyer_rate = value; }
        }
        [Property()]
        public bool seller_rate
        {
            get { return _seller_rate; }
            set { _seller_rate = value; }
        }
        [Property()]
        public string seller_type
        {
            get { return _seller_type; }
            set { _seller_type = value; }
        }
        /// <summary>
        /// Assigned key: oid must be set before saving. It sits between ordinary columns but is the
        /// only key of this entity.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string oid { get; set; }
        [Property()]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        [Property()]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        [Property()]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        /// <summary>
        /// num is a double here, as on the trade, so the type does not restrict quantities to whole
        /// numbers.
        /// </summary>
        [Property()]
        public double num
        {
            get { return _num; }
            set { _num = value; }
        }
        [Property()]
        public double total_fee
        {
            get { return _total_fee; }
            set { _total_fee = value; }
        }
        [Property()]
        public double payment
        {
            get { return _payment; }
            set { _payment = value; }
        }
        [Property()]
        public double discount_fee
        {
            get { return _discount_fee; }
            set { _discount_fee = value; }
        }
        [Property()]
        public double adjust_fee
        {
            get { return _adjust_fee; }
            set { _adjust_fee = value; }
        }
        [Property()]
        public bool is_oversold
        {
            get { return _is_oversold; }
            set { _is_oversold = value; }
        }
        [Property()]
        public string store_code
        {
            get { return _store_code; }
            set { _store_code = value; }
        }
        /// <summary>
        /// sku_id, sku_properties_name and spu_id are strings stored as given, with no product
        /// lookup made here.
        /// </summary>
        [Property()]
        public string sku_id
        {
            get { return _sku_id; }
            set { _sku_id = value; }
        }
        [Property()]
        public string sku_properties_name
        {
            get { return _sku_properties_name; }
            set { _sku_properties_name = value; }
        }
        [Property()]
        public bool is_sh_ship
        {
            get { return _is_sh_ship; }
            set { _is_sh_ship = value; }
        }
        /// <summary>
        /// divide_order_fee is stored as given, and nothing in this class derives it from payment,
        /// discount_fee or adjust_fee.
        /// </summary>
        [Property()]
        public double divide_order_fee
        {
            get { return _divide_order_fee; }
            set { _divide_order_fee = value; }
        }
        [Property()]
        public string pic_path
        {
            get { return _pic_path; }
            set { _pic_path = value; }
        }
        [Property()]
        public string bagSize
        {
            get { return _bagSize; }
            set { _bagSize = value; }
        }
        /// <summary>
        /// bagCount is text while bagRealCount is an integer, so the two are stored independently
        /// and no conversion links them here.
        /// </summary>
        [Property()]
        public string bagCount
        {
            get { return _bagCount; }
            set { _bagCount = value; }
        }
        [Property()]
        public string bagName
        {
            get { return _bagName; }
            set { _bagName = value; }
        }
        [Property()]
        public int bagRealCount
        {
            get { return _bagRealCount; }
            set { _bagRealCount = value; }
        }
        /// <summary>
        /// isBagOrder is an int flag defaulting to 0, not a bool like the rate and ship flags
        /// above.
        /// </summary>
        [Property()]
        public int isBagOrder
        {
            get { return _isBagOrder; }
            set { _isBagOrder = value; }
        }
        [Property()]
        public string spu_id
        {
            get { return _spu_id; }
            set { _spu_id = value; }
        }
        #endregion

        #region base
        /// <summary>
        /// String defaults are empty, so a line item saved with unset text writes empty strings
        /// rather than NULL.
        /// </summary>
        private string _tid = "";
        private string _buyer_nick = "";
        private string _refund_status = "";
        private bool _buyer_rate = false;
        private bool _seller_rate = false;
        private string _seller_type = "";
        private string _status = "";
        private string _title = "";
        private double _price = 0;
        private double _num = 0;
        private double _total_fee = 0;
        private double _payment = 0;
        private double _discount_fee = 0;
        private double _adjust_fee = 0;
        private bool _is_oversold = false;
        private string _store_code = "";
        private string _sku_id = "";
        private string _sku_properties_name = "";
        private bool _is_sh_ship = false;
        private double _divide_order_fee = 0;
        private string _pic_path = "";
        private string _bagSize = "";
        private string _bagCount = "";
        private string _bagName = "";
        private int _bagRealCount = 0;
        private int _isBagOrder = 0;
        private string _spu_id = "";
        #endregion

        #region method

        #region get
        /// <summary>
        /// 获取数据
        /// </summary>
        public static CeErpTradeOrder GetByOid(string oid)
        {
            // Equality on the key column oid, so at most one line item matches.
            return FindFirst(Expression.Eq("oid", oid));
        }
        #endregion

        #region del
        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Convert.ToInt64 runs before any SQL is built. A non-numeric id throws
            // FormatException, and a null id becomes 0.
            strSql.AppendFormat("delete from CE_ErpTradeOrder where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

        #endregion
    }
}
