/*
 * Maps the CE_ErpPrintModel table onto DicSysBase; the constructor only fills the inherited
 * rootName, titleName and tableName fields for that table.
 */
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate.Criterion;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("CE_ErpPrintModel")]
    public class  CEErpPrintModel : DicSysBase
    {
        public CEErpPrintModel()
        {
            rootName = "打印模块";
            titleName = "打印模块根结点";
            tableName = "CE_ErpPrintModel";
        }
    }
}
