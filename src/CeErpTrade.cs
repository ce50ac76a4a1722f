/*
 * Maps CE_ErpTrade, the main order record, to an ActiveRecord entity keyed by a caller-assigned
 * string tid. Amounts are doubles, timestamps are nullable DateTime, and the rest are strings,
 * ints and bools. Every non-date property reads and writes a private field that starts at 0, false
 * or an empty string, except orderFrom and orderType, which start at 10. Besides the inherited
 * persistence, the class offers a shallow Clone, a raw-SQL delete by tid and two FindFirst
 * lookups, one by tid and one by buyer nick.
 */
using System.Text;

using Castle.ActiveRecord;
using NHibernate.Criterion;

using System;

namespace BizCom
{
    /// <summary>
    /// 订单主表
    /// </summary>
    [ActiveRecord("CE_ErpTrade")]
    public class CeErpTrade : ComBase<CeErpTrade>, ICloneable
    {
        #region fields
        /// <summary>
        /// Assigned key: the caller must set tid before saving, since the database does not
        /// generate it. Unlike the integer keys of the supplier tables, it is a string.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string tid { get; set; }
        [Property()]
        public double num
        {
            get { return _num; }
            set { _num = value; }
        }
        [Property()]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        [Property()]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        [Property()]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        [Property()]
        public double discount_fee
        {
            get { return _discount_fee; }
            set { _discount_fee = value; }
        }
        /// <summary>
        /// price, discount_fee, total_fee, adjust_fee, post_fee and payment are all doubles, and
        /// nothing in this class computes, rounds or cross-checks one amount from the others.
        /// </summary>
        [Property()]
        public double total_fee
        {
            get { return _total_fee; }
            set { _total_fee = value; }
        }
        /// <summary>
        /// 类似抢购类接口，时间不能修改，故保留
        /// </summary>
        [Property()]
        public DateTime? create_time { get; set; }
        /// <summary>
        /// 核实为下单的时间，因下单多为补充
        /// </summary>
        [Property()]
        public DateTime? created { get; set; }
        /// <summary>
        /// pay_time, like every DateTime? column in this class, is an auto-property with no
        /// default. It stays null, and is stored as NULL, until a time is set.
        /// </summary>
        [Property()]
        public DateTime? pay_time { get; set; }
        [Property()]
        public DateTime? modified { get; set; }
        [Property()]
        public DateTime? end_time { get; set; }
        [Property()]
        public string buyer_nick
        {
            get { return _buyer_nick; }
            set { _buyer_nick = value; }
        }
        [Property()]
        public string step_trade_status
        {
            get { return _step_trade_status; }
            set { _step_trade_status = value; }
        }
        /// <summary>
        /// step_paid_fee and step_trade_status are kept alongside payment and total_fee as separate
        /// columns, with no rule here linking their values.
        /// </summary>
        [Property()]
        public double step_paid_fee
        {
            get { return _step_paid_fee; }
            set { _step_paid_fee = value; }
        }
        [Property()]
        public string shipping_type
        {
            get { return _shipping_type; }
            set { _shipping_type = value; }
        }
        /// <summary>
        /// 调整金额
        /// </summary>
        [Property()]
        public double adjust_fee
        {
            get { return _adjust_fee; }
            set { _adjust_fee = value; }
        }
        [Property()]
        public string trade_from
        {
            get { return _trade_from; }
            set { _trade_from = value; }
        }
        /// <summary>
        /// 卖家标志
        /// </summary>
        [Property()]
        public string seller_flag
        {
            get { return _seller_flag; }
            set { _seller_flag = value; }
        }
        [Property()]
        public string seller_nick
        {
            get { return _seller_nick; }
            set { _seller_nick = value; }
        }
        [Property()]
        public double payment
        {
            get { return _payment; }
            set { _payment = value; }
        }
        [Property()]
        public bool seller_rate
        {
            get { return _seller_rate; }
            set { _seller_rate = value; }
        }
        /// <summary>
        /// 快递费
        /// </summary>
        [Property()]
        public double post_fee
        {
            get { return _post_fee; }
            set { _post_fee = value; }
        }
        /// <summary>
        /// The receiver address is split across country, state, city, town, district, address and
        /// zip columns. Each starts as an empty string, and none is validated here.
        /// </summary>
        [Property()]
        public string receiver_name
        {
            get { return _receiver_name; }
            set { _receiver_name = value; }
        }
        [Property()]
        public string receiver_country
        {
            get { return _receiver_country; }
            set { _receiver_country = value; }
        }
        [Property()]
        public string receiver_state
        {
            get { return _receiver_state; }
            set { _receiver_state = value; }
        }
        [Property()]
        public string receiver_city
        {
            get { return _receiver_city; }
            set { _receiver_city = value; }
        }
        [Property()]
        public string receiver_town
        {
            get { return _receiver_town; }
            set { _receiver_town = value; }
        }
        [Property()]
        public string receiver_district
        {
            get { return _receiver_district; }
            set { _receiver_district = value; }
        }
        [Property()]
        public string receiver_address
        {
            get { return _receiver_address; }
            set { _receiver_address = value; }
        }
        [Property()]
        public string receiver_zip
        {
            get { return _receiver_zip; }
            set { _receiver_zip = value; }
        }
        [Property()]
        public string receiver_mobile
        {
            get { return _receiver_mobile; }
            set { _receiver_mobile = value; }
        }
        [Property()]
        public string receiver_phone
        {
            get { return _receiver_phone; }
            set { _receiver_phone = value; }
        }
        [Property()]
        public DateTime? consign_time { get; set; }
        [Property()]
        public double received_payment
        {
            get { return _received_payment; }
            set { _received_payment = value; }
        }
        [Property()]
        public DateTime? delivery_time { get; set; }
        /// <summary>
        /// 揽件时间
        /// </summary>
        [Property()]
        public DateTime? collect_time { get; set; }
        /// <summary>
        /// 签收时间
        /// </summary>
        [Property()]
        public DateTime? sign_time { get; set; }
        /// <summary>
        /// 买家留言
        /// </summary>
        [Property()]
        public string buyer_message
        {
            get { return _buyer_message; }
            set { _buyer_message = value; }
        }
        [Property()]
        public string buyer_memo
        {
            get { return _buyer_memo; }
            set { _buyer_memo = value; }
        }
        [Property()]
        public string seller_memo
        {
            get { return _seller_memo; }
            set { _seller_memo = value; }
        }
        /// <summary>
        /// 仓位码
        /// </summary>
        [Property()]
        public string posCode
        {
            get { return _posCode; }
            set { _posCode = value; }
        }
        [Property()]
        public string buyer_id
        {
            get { return _buyer_id; }
            set { _buyer_id = value; }
        }
        /// <summary>
        /// IsNew is stored like any other column, so a new instance writes false unless it is set.
        /// </summary>
        [Property()]
        public bool IsNew
        {
            get { return _isNew; }
            set { _isNew = value; }
        }
        /// <summary>
        /// unrefundedAmount starts at 0 and is never changed by anything in this class.
        /// </summary>
        [Property()]
        public double unrefundedAmount
        {
            get { return _unrefundedAmount; }
            set { _unrefundedAmount = value; }
        }
        /// <summary>
        /// 来源，默认原木（本渠道）
        /// </summary>
        [Property()]
        public int orderFrom
        {
            get { return _orderFrom; }
            set { _orderFrom = value; }
        }
        /// <summary>
        /// 订单类型，默认原价
        /// </summary>
        [Property()]
        public int orderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }
        [Property()]
        public DateTime? confirmTime { get; set; }

        #endregion

        #region base
        /// <summary>
        /// All non-date defaults live here: strings start empty so new rows avoid NULL text,
        /// numbers start at 0 and flags at false.
        /// </summary>
        private double _num = 0;
        private string _status = "";
        private string _type = "";
        private double _price = 0;
        private double _discount_fee = 0;
        private double _total_fee = 0;
        private string _buyer_nick = "";
        private string _step_trade_status = "";
        private double _step_paid_fee = 0;
        private string _shipping_type = "";
        private double _adjust_fee = 0;
        private string _trade_from = "";
        private string _seller_flag = "";
        private string _seller_nick = "";
        private double _payment = 0;
        private bool _seller_rate = false;
        private double _post_fee = 0;
        private string _receiver_name = "";
        private string _receiver_country = "";
        private string _receiver_state = "";
        private string _receiver_city = "";
        private string _receiver_town = "";
        private string _receiver_district = "";
        private string _receiver_address = "";
        private string _receiver_zip = "";
        private string _receiver_mobile = "";
        private string _receiver_phone = "";
        private double _received_payment = 0;
        private string _buyer_message = "";
        private string _buyer_memo = "";
        private string _seller_memo = "";
        private string _posCode = "";
        private string _buyer_id = "";
        private bool _isNew = false;
        private double _unrefundedAmount = 0;
        /// <summary>
        /// orderFrom and orderType both default to 10, so a trade saved without setting them
        /// records 10 in both columns.
        /// </summary>
        private int _orderFrom = 10;
        private int _orderType = 10;
        #endregion

        #region method

        /// <summary>
        /// 克隆
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. Because every field is a number, bool, string
            // or nullable DateTime, changing the copy's properties leaves the original untouched.
            // The copy keeps the same tid, so saving it without a new tid addresses the same row.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Single quotes in the id are doubled so the value stays inside the quoted literal;
            // for example, id a'b becomes tid='a''b'. A null id concatenates as nothing, giving
            // where tid='', which deletes only rows with an empty tid.
            strSql.AppendFormat("delete from CE_ErpTrade where tid='" + (id == null ? null : id.ToString().Replace("'", "''")) + "'");
            // The statement runs straight against the table, so any CeErpTrade instance already
            // loaded in memory for that tid keeps its values.
            ExecuteNonQuery(strSql.ToString());
        }

        #region get
        /// <summary>
        /// 获取数据
        /// </summary>
        public static CeErpTrade Get(string tid)
        {
            // Equality criterion on the key column, so at most one trade can match.
            return FindFirst(Expression.Eq("tid", tid));
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        public static CeErpTrade GetByName(string name)
        {
            // buyer_nick is not a key, so a buyer may have several trades. Only the one FindFirst
            // returns first is given back, and no ordering is set here.
            return FindFirst(Expression.Eq("buyer_nick", name));
        }
        #endregion

        #endregion
    }
}
