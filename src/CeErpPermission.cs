/*
 * Grants ERP modules to a department (OrgID) or to a post inside it (PostID) through rows of
 * CE_ErpPermission mapped with Castle ActiveRecord. The read methods run raw SQL against
 * view_erppermission or ce_erpmodular and return the first result table. The save methods replace
 * a whole grant set: they delete the scope's rows, then insert one row per module ID from a
 * comma-separated list. PostID 0 marks department-level rows.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using NHibernate;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("CE_ErpPermission ")]
    public class CeErpPermission : ComBase<CeErpPermission>
    {

        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        int _orgID = 0;
        [Property()]
        public int OrgID
        {
            get { return _orgID; }
            set { _orgID = value; }
        }
        int _postID = 0;
        [Property()]
        public int PostID
        {
            get { return _postID; }
            set { _postID = value; }
        }
        int _modularID = 0;
        [Property()]
        public int ModularID
        {
            get { return _modularID; }
            set { _modularID = value; }
        }

        /// <summary>
        /// 模块权限
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static DataTable GetErpPermission(object uid)
        {
            // Filters on PostID, so the argument is used as a post ID. Null becomes 0, and
            // non-numeric text throws FormatException before any SQL runs. ModularID is aliased to
            // ID to match the key column of GetErpAllPermission.
            var sql = string.Format("select ModularID as ID,Name,code,Tag,Url,Icon,ParentID,IsOperate from view_erppermission where PostID={0} and isDel=0 order by sort asc ", Convert.ToInt64(uid));
            return ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 所有模块权限
        /// </summary>
        /// <returns></returns>
        public static DataTable GetErpAllPermission()
        {
            // Lists every non-deleted module regardless of grants, and leaves out the code column
            // that GetErpPermission returns.
            var sql = string.Format("select ID,Name,Tag,Url,Icon,ParentID,IsOperate from ce_erpmodular where isDel=0 order by sort asc ");
            return ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 获取当前岗位或部门的权限
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public static DataTable GetPermission(string pId, string oId)
        {
            string sql = "select ModularID as ID from view_erppermission where orgid={0} and postID={1} and isDel=0 ";
            return DbConn.ExecuteDataset(string.Format(sql, Convert.ToInt64(oId), Convert.ToInt64(pId))).Tables[0];
        }

        /// <summary>
        /// 保存部门权限
        /// </summary>
        /// <param name="oId"></param>
        /// <param name="v"></param>
        public static void SaveOrgPermission(string oId, string v)
        {
            StringBuilder strSql = new StringBuilder();
            // Deleting first makes the call a replacement. With oId "7" and v "3,5" the batch is
            // "delete ... OrgID=7 and PostID=0 ;" followed by inserts of (7,3) and (7,5).
            strSql.AppendFormat("delete from Ce_ErpPermission where OrgID={0} and PostID=0 ;", Convert.ToInt64(oId));
            // An empty v leaves only the delete, which clears the department's grants; a null v
            // throws on Length.
            if (v.Length > 0)
            {
                string[] List = v.Split(',');
                foreach (string item in List)
                {
                    // PostID is not listed, so the new row takes whatever the column's database
                    // default is. Duplicate IDs insert duplicate rows. An empty item, as from a
                    // trailing comma, throws before the batch is sent.
                    strSql.AppendFormat("insert into Ce_ErpPermission(OrgID,ModularID) Values({0},{1}); ", Convert.ToInt64(oId), Convert.ToInt64(item));
                }
            }
            try
            {
                DbConn.ExecuteNonQuery(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 保存部门下的岗位权限：BASE_ERPPOST
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="oId"></param>
        /// <param name="v"></param>
        public static void SavePostPermission(string pId, string oId, string v)
        {
            StringBuilder strSql = new StringBuilder();
            // Same replace pattern, scoped to one post, so department-level rows (PostID 0)
            // survive unless pId is 0.
            strSql.AppendFormat("delete from Ce_ErpPermission where OrgID={0} and PostID={1} ;", Convert.ToInt64(oId), Convert.ToInt64(pId));
            if (v.Length > 0)
            {
                string[] List = v.Split(',');
                foreach (string item in List)
                {
                    strSql.AppendFormat("insert into Ce_ErpPermission(OrgID,PostID,ModularID) Values({0},{1},{2}); ", Convert.ToInt64(oId), Convert.ToInt64(pId), Convert.ToInt64(item));
                }
            }
            try
            {
                DbConn.ExecuteNonQuery(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }
    }
}
