/*
 * Maps the S_ConcealType table onto DicSysBase, with the constructor setting the inherited root
 * label, title and table name for it.
 */
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate.Criterion;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("S_ConcealType")]
    public class  SConcealType : DicSysBase
    {
        public SConcealType()
        {
            rootName = "广场分类";
            titleName = "广场分类";
            tableName = "S_ConcealType";
        }
    }
}
