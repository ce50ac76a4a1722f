/*
 * Tracks, per ctid, whether order data has been sent. createObject adds a row, or sets isSync back
 * to false on an existing one. updateAsync then marks a successful send: it stores the JSON and
 * clears errorBack. updateError stores the message and JSON but leaves isSync as it is. The update
 * methods write SQL with single quotes doubled and take updateTime from the database clock through
 * GETDATE().
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("CE_ErpDataSendOrderInfo")]
    public class CeErpDataSendOrderInfo : ComBase<CeErpDataSendOrderInfo>
    {

          [PrimaryKey()]
        public  int ID { get; set; }
        
        private string _ctid = "";
		[Property]
		public string ctid
		{
			get{ return _ctid; }
			set{ _ctid = value; }
		}
        
        private bool _isSync = false;
		[Property]
		public bool isSync
		{
			get{ return _isSync; }
			set{ _isSync = value; }
		}
        
        private string _errorBack = "";
		[Property]
		public string errorBack
		{
			get{ return _errorBack; }
			set{ _errorBack = value; }
		}
        
        private DateTime? _updateTime ;
		[Property]
		public DateTime? updateTime
		{
			get{ return _updateTime; }
			set{ _updateTime = value; }
		}
        
        private string _dataJson = "";
		[Property]
		public string dataJson
		{
			get{ return _dataJson; }
			set{ _dataJson = value; }
		}

        public static CeErpDataSendOrderInfo GetByCtid(string ctid)
        {
            // A null ctid is treated as empty, and the first row whose ctid matches is returned.
            return CeErpDataSendOrderInfo.FindFirst(Expression.Sql("ctid='" + (ctid ?? "").Replace("'", "''") + "'"));
        }

        public static void createObject(string ctid)
        {
            // A null or empty ctid does nothing.
            if (ctid == null || ctid.Length == 0)
            { 
            }
            else
            {
                CeErpDataSendOrderInfo info = GetByCtid(ctid);
                if (info == null)
                {
                    info = new CeErpDataSendOrderInfo();
                    info.ctid = ctid;
                    info.Create();
                }
                else
                {
                    // An existing row is queued again by clearing isSync; its errorBack and
                    // dataJson stay until the next updateAsync or updateError call.
                    info.isSync = false;
                    info.Update();
                }
            }
        }
        public static void updateAsync(string ctid,string json)
        {
            string sql = string.Format("update CE_ErpDataSendOrderInfo set isSync=1,dataJson='{1}',errorBack='',updateTime=GETDATE() where ctid='{0}'", (ctid ?? "").Replace("'", "''"), (json ?? "").Replace("'", "''"));
            ExecuteNonQuery(sql);
        }
        public static void updateError(string ctid, string errmsg, string json)
        {
            string sql = string.Format("update CE_ErpDataSendOrderInfo set errorBack='{1}',dataJson='{2}',updateTime=GETDATE() where ctid='{0}'", (ctid ?? "").Replace("'", "''"), (errmsg ?? "").Replace("'", "''"), (json ?? "").Replace("'", "''"));
            ExecuteNonQuery(sql);
        }

    }

}
