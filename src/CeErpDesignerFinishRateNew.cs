/*
 * Maps Ce_ErpDesignerFinishRateNew rows keyed by did and orgid with a name. Each row holds integer
 * counts (AllOrder, afterSaleSum, resolutionSum, splitSum, csplitum, refund), two integer
 * finalization rates, and the text fields Amount, onRefund and onFinalizationRate. Createtime and
 * ctime are nullable timestamps. Del removes every row whose ctime equals the given value, so a
 * whole batch that shares one ctime is cleared at once.
 */
using System;
using System.Linq;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("Ce_ErpDesignerFinishRateNew")]
    public class CeErpDesignerFinishRateNew : ComBase<CeErpDesignerFinishRateNew>
    {

          [PrimaryKey()]
        public  int ID { get; set; }
        
        private int _did = 0;
		[Property]
		public int did
		{
			get{ return _did; }
			set{ _did = value; }
		}
        
        /// <summary>
        /// Amount is stored as text, unlike AllOrder and the other integer counts.
        /// </summary>
        private string _amount = "";
		[Property]
		public string Amount
		{
			get{ return _amount; }
			set{ _amount = value; }
		}
        
        private int _allOrder = 0;
		[Property]
		public int AllOrder
		{
			get{ return _allOrder; }
			set{ _allOrder = value; }
		}
        
        private int _orgid = 0;
		[Property]
		public int orgid
		{
			get{ return _orgid; }
			set{ _orgid = value; }
		}
        
        private string _name = "";
		[Property]
		public string name
		{
			get{ return _name; }
			set{ _name = value; }
		}
        
        private int _FinalizationRate = 0;
		[Property]
		public int FinalizationRate
		{
			get{ return _FinalizationRate; }
			set{ _FinalizationRate = value; }
		}
        
        private int _FinalizationRate2 = 0;
		[Property]
		public int FinalizationRate2
		{
			get{ return _FinalizationRate2; }
			set{ _FinalizationRate2 = value; }
		}
        
        private int _afterSaleSum = 0;
		[Property]
		public int afterSaleSum
		{
			get{ return _afterSaleSum; }
			set{ _afterSaleSum = value; }
		}
        
        private int _resolutionSum = 0;
		[Property]
		public int resolutionSum
		{
			get{ return _resolutionSum; }
			set{ _resolutionSum = value; }
		}
        
        private int _splitSum = 0;
		[Property]
		public int splitSum
		{
			get{ return _splitSum; }
			set{ _splitSum = value; }
		}
        
        private int _refund = 0;
		[Property]
		public int refund
		{
			get{ return _refund; }
			set{ _refund = value; }
		}
        
        private string _onRefund = "";
		[Property]
		public string onRefund
		{
			get{ return _onRefund; }
			set{ _onRefund = value; }
		}
        
        private int _csplitum = 0;
		[Property]
		public int csplitum
		{
			get{ return _csplitum; }
			set{ _csplitum = value; }
		}
        
        /// <summary>
        /// Createtime and ctime start as null and stay null until a caller sets them.
        /// </summary>
        private DateTime? _Createtime ;
		[Property]
		public DateTime? Createtime
		{
			get{ return _Createtime; }
			set{ _Createtime = value; }
		}
        
        private DateTime? _ctime ;
		[Property]
		public DateTime? ctime
		{
			get{ return _ctime; }
			set{ _ctime = value; }
		}
        
        private string _onFinalizationRate = "";
		[Property]
		public string onFinalizationRate
		{
			get{ return _onFinalizationRate; }
			set{ _onFinalizationRate = value; }
		}
        private int _designFinish = 0;

        /// <summary>
        /// 清除
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            // Matches on ctime rather than ID. The value's ToString() is compared as a quoted
            // literal, so a null id compares ctime with '' and a DateTime is rendered in the
            // current culture's format.
            StringBuilder sql = new StringBuilder();
            // Single quotes in the value are doubled so the text stays inside the ctime literal.
            sql.AppendFormat("delete from Ce_ErpDesignerFinishRateNew where ctime = '" + (id == null ? "" : id.ToString()).Replace("'", "''") + "'");
            ExecuteNonQuery(sql.ToString());
        }
    }
}
