/*
 * Maps CE_ErpSampleCustomer rows that record a buyer_nick with a phone and address, a seller_nick
 * and shopId, and a lastTid with a nullable lastbuy_time. GetByNick finds a row by buyer_nick.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("CE_ErpSampleCustomer")]
    public class CeErpSampleCustomer : ComBase<CeErpSampleCustomer>
    {

          [PrimaryKey()]
        public  int ID { get; set; }
        
        private string _buyer_nick = "";
		[Property]
		public string buyer_nick
		{
			get{ return _buyer_nick; }
			set{ _buyer_nick = value; }
		}
        
        /// <summary>
        /// userId is text here, while CeErpMessageAPI and CeErpOrderFormData keep userId as an
        /// integer.
        /// </summary>
        private string _userId = "";
		[Property]
		public string userId
		{
			get{ return _userId; }
			set{ _userId = value; }
		}
        
        private string _phone = "";
		[Property]
		public string phone
		{
			get{ return _phone; }
			set{ _phone = value; }
		}
        
        private string _address = "";
		[Property]
		public string address
		{
			get{ return _address; }
			set{ _address = value; }
		}
        
        private DateTime? _lastbuy_time ;
		[Property]
		public DateTime? lastbuy_time
		{
			get{ return _lastbuy_time; }
			set{ _lastbuy_time = value; }
		}
        
        private string _seller_nick = "";
		[Property]
		public string seller_nick
		{
			get{ return _seller_nick; }
			set{ _seller_nick = value; }
		}
        
        private string _lastTid = "";
		[Property]
		public string lastTid
		{
			get{ return _lastTid; }
			set{ _lastTid = value; }
		}
        
        private int _shopId = 0;
		[Property]
		public int shopId
		{
			get{ return _shopId; }
			set{ _shopId = value; }
		}
        public static CeErpSampleCustomer GetByNick(string nick)
        {
            // Matches buyer_nick exactly. If several rows share a nick, only the first one found
            // is returned, and no ordering is applied.
            return CeErpSampleCustomer.FindFirst(Restrictions.Eq("buyer_nick", nick));
        }
    }
}
