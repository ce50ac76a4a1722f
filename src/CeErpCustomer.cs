/*
 * Maps rows of the CE_ErpCustomer table to CeErpCustomer objects, holding one buyer's figures per
 * row, such as total_fee, buy_count and lastbuy_time. Lookups find a row by buyer_nick alone, or
 * by buyer_nick or buyer_id together with seller_nick, so the same buyer can have one row per
 * seller. The lookups use NHibernate criteria through the inherited FindFirst, and the delete runs
 * raw SQL through ComBase.
 */
using System;
using System.Text;
using Castle.ActiveRecord;

namespace BizCom
{
    //客户资料
    [ActiveRecord("CE_ErpCustomer")]
    public class CeErpCustomer : ComBase<CeErpCustomer>
    {
        #region 成员变量
        /// <summary>
        /// ID is assigned by the database on insert, so it stays 0 on an object that has not been
        /// saved.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property] public string buyer_nick
        { get { return _buyer_nick; } set { _buyer_nick = value; } }
        [Property] public string star_flag
        { get { return _star_flag; } set { _star_flag = value; } }
        [Property] public int buy_day
        { get { return _buy_day; } set { _buy_day = value; } }
        [Property] public string phone
        { get { return _phone; } set { _phone = value; } }
        [Property] public string address
        { get { return _address; } set { _address = value; } }
        /// <summary>
        /// total_fee is a double, so sums built from it carry binary floating-point rounding.
        /// </summary>
        [Property] public double total_fee
        { get { return _total_fee; } set { _total_fee = value; } }
        [Property] public int buy_count
        { get { return _buy_count; } set { _buy_count = value; } }
        [Property] public DateTime? lastbuy_time { get; set; }
        [Property] public string seller_nick
        { get { return _seller_nick; } set { _seller_nick = value; } }
        [Property] public int product_count
        { get { return _product_count; } set { _product_count = value; } }
        [Property] public string lastTid
        { get { return _lastTid; } set { _lastTid = value; } }
        [Property] public int isMore
        { get { return _isMore; } set { _isMore = value; } }
        [Property] public string lastTid2
        { get { return _lastTid2; } set { _lastTid2 = value; } }
        [Property] public string buyer_id
        { get { return _buyer_id; } set { _buyer_id = value; } }
        [Property] public DateTime? lastbuy_time2 { get; set; }
        #endregion
        /// <summary>
        /// As in the other entities, strings default to empty and numbers to zero, so an unsaved
        /// object writes those values rather than nulls.
        /// </summary>
        private string _buyer_nick = "";
        private string _star_flag = "";
        private int _buy_day = 0;
        private string _phone = "";
        private string _address = "";
        private double _total_fee = 0;
        private int _buy_count = 0;
        private string _seller_nick = "";
        private int _product_count = 0;
        private string _lastTid = "";
        private int _isMore = 0;
        private string _lastTid2 = "";
        private string _buyer_id = "";

        //查询
        public static CeErpCustomer GetByNick(string nick)
        {
            // Matches on buyer_nick alone across all sellers; if the nick has rows under several
            // seller_nick values, any one of them may be returned.
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("buyer_nick", nick));
        }
        //查询
        public static CeErpCustomer GetByNickAndShop(string nick,string shopname)
        {
            // Both criteria must hold together; null arguments are turned into empty strings
            // first, so a missing shop name matches only rows whose seller_nick is empty.
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("buyer_nick", nick ?? ""), NHibernate.Criterion.Restrictions.Eq("seller_nick", shopname ?? ""));
        }
        public static CeErpCustomer GetByIdAndShop(string id, string shopname)
        {
            // Works like GetByNickAndShop but keys on buyer_id, with the same replacement of null
            // by an empty string.
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("buyer_id", id ?? ""), NHibernate.Criterion.Restrictions.Eq("seller_nick", shopname ?? ""));
        }

        /// <summary>
        /// The id is converted with Convert.ToInt32 before it is concatenated, so non-numeric input
        /// throws FormatException and no statement is sent.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpCustomer where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
