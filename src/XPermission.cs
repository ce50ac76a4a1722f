/*
 * Active Record mapping of X_Permission, which links a user in an organization to a module, with
 * helpers that read a user's modules and replace that user's assignments. SavePermission rewrites
 * the user's rows for one organization in a single batch: it deletes them all, then inserts one
 * row per module id.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate.Criterion;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("X_Permission")]
    public class XPermission : ComBase<XPermission>
    {

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }


        private int _orgID = 0;
        [Property]
        public int OrgID
        {
            set { _orgID = value; }
            get { return _orgID; }
        }


        private int _userID = 0;
        [Property]
        public int UserID
        {
            set { _userID = value; }
            get { return _userID; }
        }


        private int _modularID = 0;
        [Property]
        public int ModularID
        {
            set { _modularID = value; }
            get { return _modularID; }
        }


        #region ExtendMethod
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from X_Permission where id=@id");
            DbConn.ExecuteScalar(CommandType.Text, strSql.ToString(), new SqlParameter("@id", id));
        }

        /// <summary>
        /// 根据Id获取Permission表中用户权限
        /// </summary>
        public static DataTable GetPermission(string uid)
        {
            // Reads view_permission rather than this table and renames ModularID to ID; int.Parse
            // throws on a non-numeric uid.
            string sql = string.Format("select ModularID as ID,Name,Tag,Url,Icon,ParentID,IsOperate from view_permission where UserID={0} and isDel=0 order by sort asc ", int.Parse(uid));
            return ExecuteDataset(sql).Tables[0];
        }

        public static void SavePermission(string uId, string oId, string v)
        {
            int orgId = int.Parse(oId);
            int userId = int.Parse(uId);
            StringBuilder strSql = new StringBuilder();
            // Existing rows for this OrgID and UserID are deleted first, so the list in v replaces
            // them instead of adding to them.
            strSql.AppendFormat("delete from X_Permission where OrgID={0} and UserID={1} ;", orgId, userId);
            // An empty v leaves only the delete, which clears the user's permissions in that
            // organization; duplicate ids in v produce duplicate rows.
            if (v.Length > 0)
            {
                string[] strArr = v.Split(',');
                foreach (string s in strArr)
                {
                    // A non-numeric entry throws here before anything is sent, so the old
                    // permissions stay as they were.
                    strSql.AppendFormat("insert into X_Permission(OrgID,UserID,ModularID) Values({0},{1},{2}); ", orgId, userId, int.Parse(s));
                }
            }
            // The rethrow passes any database error on to the caller unchanged.
            try
            {
                DbConn.ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }


        #endregion

    }
}
