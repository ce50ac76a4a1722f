/*
 * Active Record mapping of the X_Modular table of system modules on top of DicSysBase, with
 * readers that return module rows as DataTables. BuilderOperate adds four operation rows under one
 * module and marks them with isoperate 1. GetModularNoOperate filters those operation rows back
 * out. The permission readers filter modules through ce_erppermission or LC_SysRoleToResource.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate.Criterion;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("X_Modular")]
    public class XModular : DicSysBase
    {
        public XModular()
        {
            rootName = "系统模块";
            titleName = "系统模块根结点";
            tableName = "X_Modular";
        }

        /// <summary>
        /// The backing fields used here are not declared in this class, so they come from
        /// DicSysBase.
        /// </summary>
        [Property]
        public string Url
        {
            set { _url = value; }
            get { return _url; }
        }

        [Property]
        public string Tag
        {
            set { _tag = value; }
            get { return _tag; }
        }

        [Property]
        public bool isOperate
        {
            set { _isOperate = value; }
            get { return _isOperate; }
        }

        [Property]
        public string Icon
        {
            set { _icon = value; }
            get { return _icon; }
        }

        #region ExtendMethod

        /// <summary>
        /// 获取所有系统功能模块
        /// </summary>
        public static DataTable GetModular()
        {
            return DbConn.ExecuteDataset("select * from X_Modular where isdel=0 order by sort asc").Tables[0];
        }

        public static DataTable GetOrgModular(string oId)
        {
            // int.Parse throws on a non-numeric oId before any query runs, and only permission
            // rows with postID 0 count.
            string sql = "select * from X_Modular where ID in( select ModularID from ce_erppermission where orgid=" + int.Parse(oId) + " and postID=0) and isDel=0 order by sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable GetModularNoOperate()
        {
            // isoperate=0 excludes the operation rows created by BuilderOperate; rows are ordered
            // by path, then by sort.
            string sql = "select * from X_Modular where isdel=0 and isoperate=0 order by path asc, sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        public static DataTable GetResourceByRoleID(int roleId)
        {
            // Modules are matched by Code, not by ID, against the ResCode entries of the role.
            string sql = "select * from X_Modular where Code in(select ResCode from LC_SysRoleToResource where RoleID={0}) and IsDel=0 order by parentid,ordernum ";
            return DbConn.ExecuteDataset(string.Format(sql, roleId)).Tables[0];
        }

        /// <summary>
        /// 根据模块Path为数据模块增加新增，查看，更改，删除权限
        /// </summary>
        /// <param name="mId">该模块的id</param>
        public static void BuilderOperate(string mId)
        {
            int id = int.Parse(mId);
            StringBuilder strSql = new StringBuilder();
            DataTable dt = DbConn.ExecuteDataset("select * from X_Modular where id=" + id).Tables[0];
            if (dt == null || dt.Rows.Count < 1)
                return;
            DataRow dr = dt.Rows[0];
            string tag = dr["Tag"].ToString();
            // The child path is the parent's Path plus its id and a bar, so Path "0|" and mId "5"
            // give "0|5|"; a DBNull Path becomes "" through ToString, giving "5|".
            string path = dr["Path"]?.ToString()+mId+"|";
            // The four rows differ only in name, tag suffix and sort 0 to 3; nothing checks for
            // existing children, so a second call adds four more rows.
            strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", id, "查看", tag + "_view", path, 0);
            strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", id, "添加", tag + "_add", path, 1);
            strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", id, "修改", tag + "_edit", path, 2);
            strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", id, "删除", tag + "_del", path, 3);
            // All four inserts are sent as one batch through TransExecuteNonQuery.
            TransExecuteNonQuery(strSql.ToString());
        }



        #endregion

    }
}
