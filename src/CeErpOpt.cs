/*
 * Holds parameter types in CE_ErpOpt on top of DicSysBase, adding a PCode column; GetTable returns
 * every row of the table with no filter or ordering.
 */
using System.Data;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpOpt
    /// </summary>	
    [ActiveRecord("CE_ErpOpt")]
    public class CeErpOpt : DicSysBase
    {
        public CeErpOpt()
        {
            // These values configure the DicSysBase root caption, title and table name.
            rootName = "参数类型";
            titleName = "参数类型";
            tableName = "CE_ErpOpt";
        }

        private string _pCode = "";
        [Property]
        public string PCode
        {
            set { _pCode = value; }
            get { return _pCode; }
        }

        public static DataTable GetTable()
        {
            DataTable dt = DbConn.ExecuteDataset("select * from CE_ErpOpt ;").Tables[0];
            return dt;
        }
        
    }
}
