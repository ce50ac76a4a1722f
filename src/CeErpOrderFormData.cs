/*
 * Maps CE_ErpOrderFormData rows, each holding content and a userId for a tid. It offers a lookup
 * by tid and two deletes: DelByTid removes every row with that tid, while Del removes one row by
 * numeric ID.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Linq;
using System.Text;

namespace BizCom
{
    /// <summary>
    /// Ce_ErpOrderFormData
    /// </summary>
    [ActiveRecord("CE_ErpOrderFormData")]
    public class CeErpOrderFormData : ComBase<CeErpOrderFormData>
    {

          [PrimaryKey()]
        public  int ID { get; set; }
        
        private string _tid = "";
		[Property]
		public string tid
		{
			get{ return _tid; }
			set{ _tid = value; }
		}
        
        /// <summary>
        /// The backing fields for content and userId are public, so callers can change them without
        /// going through the property.
        /// </summary>
        public string _content = "";
		[Property]
		public string content
		{
			get{ return _content; }
			set{ _content = value; }
		}
        
        public int _userId = 0;
		[Property]
		public int userId
		{
			get{ return _userId; }
			set{ _userId = value; }
		}

        public static CeErpOrderFormData GetByTid(string tid)
        {
            // Matches tid exactly through a criterion rather than SQL text and returns the first
            // match.
            return CeErpOrderFormData.FindFirst(Restrictions.Eq("tid", tid));
        }

        public static void DelByTid(object tid)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete from CE_ErpOrderFormData where tid='" + (tid == null ? "" : tid.ToString()).Replace("'", "''") + "'");
            ExecuteNonQuery(sql.ToString());
        }

        public static void Del(object id)
        {
            long parsedId;
            // A null or non-numeric id returns without a query; for example, "42" deletes id 42
            // and "4x" deletes nothing.
            if (id == null || !long.TryParse(id.ToString(), out parsedId))
                return;
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete from CE_ErpOrderFormData where id=" + parsedId);
            ExecuteNonQuery(sql.ToString());
        }
    }
}
