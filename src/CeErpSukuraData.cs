/*
 * Maps CE_ErpSukuraData rows that store a tid, json text and an integer type. createInfo inserts a
 * new row with only tid and type set, so json is left empty. Del removes one row by numeric ID.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System.Linq;
using System.Text;

namespace BizCom
{
    /// <summary>
    /// CE_ErpSukuraData
    /// </summary>
    [ActiveRecord("CE_ErpSukuraData")]
    public class CeErpSukuraData : ComBase<CeErpSukuraData>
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
        
        private string _json = "";
		[Property]
		public string json
		{
			get{ return _json; }
			set{ _json = value; }
		}
        
        private int _type = 0;
		[Property]
		public int type
		{
			get{ return _type; }
			set{ _type = value; }
		}

        public static void createInfo(string tid, int type)
        {
            // A new row is created on every call, even when one with the same tid and type already
            // exists.
            CeErpSukuraData ceErpSukuraData = new CeErpSukuraData();
            ceErpSukuraData.tid = tid;
            ceErpSukuraData.type = type;
            ceErpSukuraData.Create();
        }

        public static void Del(string id)
        {
            long parsedId;
            // Null or non-numeric text such as "abc" skips the delete.
            if (id == null || !long.TryParse(id, out parsedId))
                return;
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete from CE_ErpSukuraData where id=" + parsedId);
            ExecuteNonQuery(sql.ToString());
        }

    }
}
