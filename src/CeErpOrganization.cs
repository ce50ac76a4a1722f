/*
 * Holds the organisation tree in CE_ErpOrganization on top of DicSysBase, adding a pemShop column.
 * The static queries return all organisations, one organisation with its descendants, or the
 * top-level sites.
 */
using System.Data;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpOrganization
    /// </summary>	
    [ActiveRecord("CE_ErpOrganization")]
    public class CeErpOrganization : DicSysBase
    {
        public CeErpOrganization()
        {
            rootName = "组织机构";
            titleName = "组织机构根结点";
            tableName = "CE_ErpOrganization";
        }

        private string _pemShop = "";
        [Property]
        public string pemShop
        {
            get { return _pemShop; }
            set { _pemShop = value; }
        }

        public static DataTable Get()
        {
            // Sorting by parentid then sort groups siblings together, but a parent row does not
            // necessarily come before its children.
            string sql = "select * from ce_erporganization order by  parentid,sort asc"; 
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable Get(int orgId)
        {
            // Descendants are found by "|id|" inside path. For example, orgId 7 matches a path
            // "|3|7|12|" but not one holding "|17|".
            string sql = string.Format("select * from ce_erporganization where id={0} or path like '%|{0}|%' order by  parentid,sort asc", orgId);
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable GetSite()
        {
            // Top-level sites are the rows with parentid=0, and only id and name are returned.
            string sql = "select id,name from ce_erporganization where parentid=0 order by sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }
    }
}
