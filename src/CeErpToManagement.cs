/*
 * Maps CE_ErpToManagement rows keyed by tid, each linking it to a ctid and an integer type.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
namespace BizCom
{
    /// <summary>
    /// CE_ErpToManagement
    /// </summary>
    [ActiveRecord("CE_ErpToManagement")]
    public class CeErpToManagement : ComBase<CeErpToManagement>
    {

          /// <summary>
          /// The key is Assigned, so tid must be set before saving because the database does not
          /// generate it.
          /// </summary>
          [PrimaryKey(PrimaryKeyType.Assigned)]
        public  string tid { get; set; }
        
        private string _ctid = "";
		[Property]
		public string ctid
		{
			get{ return _ctid; }
			set{ _ctid = value; }
		}
        
        private int _type = 0;
		[Property]
		public int type
		{
			get{ return _type; }
			set{ _type = value; }
		}
    }
}
