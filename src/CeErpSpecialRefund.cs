/*
 * Maps Ce_ErpSpecialRefund rows that pair a refoid with refxml text and an integer whethernotify
 * value, and looks a row up by refoid.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpSpecialRefund
    /// </summary>
    [ActiveRecord("Ce_ErpSpecialRefund")]
    public class CeErpSpecialRefund : ComBase<CeErpSpecialRefund>
    {

          [PrimaryKey()]
        public  int ID { get; set; }
        
        private string _refoid = "";
		[Property]
		public string refoid
		{
			get{ return _refoid; }
			set{ _refoid = value; }
		}
        
        private string _refxml = "";
		[Property]
		public string refxml
		{
			get{ return _refxml; }
			set{ _refxml = value; }
		}
        
        private int _whethernotify = 0;
		[Property]
		public int whethernotify
		{
			get{ return _whethernotify; }
			set{ _whethernotify = value; }
		}
        public static CeErpSpecialRefund GetByTid(string tid)
        {
            // The tid argument is matched against the refoid column, and the first exact match is
            // returned.
            return CeErpSpecialRefund.FindFirst(Restrictions.Eq("refoid", tid));
        }
    }
}
