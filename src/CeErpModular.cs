/*
 * Manages the system module tree stored in CE_ErpModular on top of DicSysBase, whose fields the
 * constructor fills with the root name, title and table name. Static queries return DataTables of
 * undeleted modules: all of them, those an organisation holds at postID 0, those that are not
 * operations, and those matched by role resource code. BuilderOperate inserts four operation child
 * rows (view, add, edit, delete) under a module. AddPermission grants a module to every org/post
 * pair that already holds its parent module.
 */
using System;
using System.Data;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpModular
    /// </summary>	
    [ActiveRecord("CE_ErpModular")]
    public class CeErpModular : DicSysBase
    {
        public CeErpModular()
        {
            // These three values are handed to DicSysBase and set which table and root captions
            // the base class works with.
            rootName = "系统模块";
            titleName = "系统模块根结点";
            tableName = "CE_ErpModular";
        }

        private string _url = "";
        [Property]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        private string _tag = "";
        [Property]
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        private bool _isOperate = false;
        [Property]
        public bool isOperate
        {
            get { return _isOperate; }
            set { _isOperate = value; }
        }
        private string _icon = "";
        [Property]
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public static DataTable GetModular()
        {
            string sql = "select * from CE_ErpModular where isdel=0 order by sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable GetOrgModular(string oId)
        {
            int orgId;
            // When oId is not a number, TryParse leaves orgId at 0, so the query looks for
            // permissions with orgid=0.
            int.TryParse(oId, out orgId);
            // Only grants made with postID=0 count here, so permissions tied to a specific post
            // are not included.
            string sql = "select * from CE_ErpModular where ID in(" +
                "select ModularID from ce_erppermission where orgid=" + orgId + " and postID=0) and isDel=0 order by sort asc";

            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable GetModularNoOperate()
        {
            // isoperate=0 leaves out the operation rows that BuilderOperate creates. Ordering by
            // the path string first keeps each subtree together before sort applies.
            string sql = "select * from CE_ErpModular where isdel=0 and isoperate=0 order by path asc, sort asc";
            
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable GetResourceByRoleID(int roleId)
        {
            // Modules are matched on their Code against ResCode in LC_SysRoleToResource for the
            // given role, then ordered by parentid and ordernum.
            string sql = "select * from CE_ErpModular where Code in(" +
                "select ResCode from LC_SysRoleToResource where RoleID={0}) and IsDel=0 order by parentid,ordernum ";
            return DbConn.ExecuteDataset(string.Format(sql, roleId)).Tables[0];
        }

        #region 根据模块ID添加其4种操作
        /// <summary>
        /// 根据模块ID添加其4种操作
        /// </summary>
        public static void BuilderOperate(string mId)
        {
            StringBuilder sb = new StringBuilder();
            int moduleId;
            // A non-numeric mId becomes 0. If no module has id 0, the lookup finds no row and the
            // method returns without inserting anything.
            int.TryParse(mId, out moduleId);
            mId = moduleId.ToString();

            DataTable dtable = DbConn.ExecuteDataset("select * from ce_erpmodular where id=" + mId).Tables[0];
            if (dtable == null || dtable.Rows.Count < 1) return;
            DataRow row0 = dtable.Rows[0];
            string tag = row0["Tag"].ToString().Replace("'", "''");
            // The children's path is the parent's Path followed by the parent id and "|". For
            // example, Path "|1|" on module 5 gives "|1|5|".
            string path = (row0["Path"].ToString() + mId + "|").Replace("'", "''");

            // Nothing checks for existing operations, so each call adds another set of four rows,
            // with tags <tag>_view, _add, _edit and _del and sort values 0 to 3.
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) " +
            "Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "查看", tag + "_view", path, 0);
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) " +
            "Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "添加", tag + "_add", path, 1);
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) " +
            "Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "修改", tag + "_edit", path, 2);
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) " +
            "Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "删除", tag + "_del", path, 3);

            // All four inserts go to TransExecuteNonQuery as one batch of semicolon-separated
            // statements.
            TransExecuteNonQuery(sb.ToString());
          
            return;
        }
        public static void AddPermission(string mId)
        {
            StringBuilder sb = new StringBuilder();
            int moduleId;
            int.TryParse(mId, out moduleId);
            mId = moduleId.ToString();
            DataTable dtable = DbConn.ExecuteDataset("select * from ce_erpmodular where id=" + mId).Tables[0];
            if (dtable == null || dtable.Rows.Count < 1) return;
            DataRow row0 = dtable.Rows[0];
            // The module's ParentID decides whose grants are copied. A module at the top passes
            // its ParentID value through unchanged.
            string pId = row0["ParentID"].ToString();

            // group by reduces the parent's grants to distinct orgid/postid pairs, and only pairs
            // with OrgID above 0 are kept.
            sb.AppendFormat("select OrgID,postid from CE_ErpPermission where OrgID>0 and ModularID={0} group by orgid,postid;", pId);
            dtable = DbConn.ExecuteDataset(sb.ToString()).Tables[0];


            sb = new StringBuilder();
            foreach (DataRow row in dtable.Rows)
            {
                // The IF count<1 guard skips pairs that already hold this module, so running
                // AddPermission again adds no duplicates.
                sb.AppendFormat("if (select count(0) from CE_ErpPermission where orgid={0} and postid={1} and modularid={2})<1 begin ",
                    row["orgid"].ToString(), row["postid"].ToString(), mId);
                sb.AppendFormat("insert into CE_ErpPermission(orgid,postid,modularid) values({0},{1},{2}) ; end ",
                   row["orgid"].ToString(), row["postid"].ToString(), mId);
            }

            // When the parent has no grants the builder is empty and no statement is sent.
            if (sb.Length > 0)
                DbConn.ExecuteNonQuery(sb.ToString());
            

            return;
        }
        #endregion
    }
}
