/*
 * Active record for a tree-shaped lookup table. Each row points to its parent by ParentID and
 * stores its ancestor chain in Path as ids between bars, so a row under 5 under root 1 has
 * '|1|5|', while root rows keep an empty Path. Castle ActiveRecord persists the attributed
 * properties; the other members are plain holders that GetEntity fills or SaveLine reads. The
 * helper methods build SQL text against either TName or a table name passed in, and run it through
 * the shared DbConn and Execute helpers. TransModular, UpdatePath and DelChild all depend on that
 * Path format, so changing how one of them writes it breaks the others' matching.
 */
using Castle.ActiveRecord;

using SQLData;

using System;


using System.Data;

using System.Text;



namespace BizCom

{
    public class DicSysBase : ComBase<DicSysBase>

    {


        private string _code ="";

        private string _memo ="";

        private string _name = "";

        private string _path = "";
        /// <summary>
        /// These public backing fields sit behind properties that carry no mapping attribute, so
        /// ActiveRecord does not persist them.
        /// </summary>
        public string _url = "";
        public string _tag = "";
        public string _icon = "";

        public bool _isOperate = false;

        public bool _oldOrder;
        public string _pemShop = "";

        public string _pCode = "";

        public string _hostFieldName = "";
        public string _hostName = "";

        /// <summary>
        /// The stock figures default to 0 and GetEntity never loads them.
        /// </summary>
        public double _maxStock = 0;
        public double _warningStock = 0;

        public string rootName;

        public string titleName;

        public string tableName;

        #region ORM映射定义



        /// <summary>
        /// Identity key: the database assigns ID on insert.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Identity)]
        public int ID { get; set; }



        [Castle.ActiveRecord.Property()]
        public int ParentID { get; set; }



        [Castle.ActiveRecord.Property()]

        public string Name { get { return _name; } set { _name = value; }

        }



        [Castle.ActiveRecord.Property]

        public string Code { get { return _code; } set { _code = value; }

        }

        [Castle.ActiveRecord.Property]
        public bool OldOrder { get { return _oldOrder; } set { _oldOrder = value; } }

        /// <summary>
        /// TransModular and UpdatePath write this value and DelChild matches on it, so all three
        /// must agree on its format.
        /// </summary>
        [Castle.ActiveRecord.Property]

        public string Path

        {

            get { return _path; }

            set { _path = value; }

        }

        [Castle.ActiveRecord.Property()]

        public int Sort { get; set; }



        [Castle.ActiveRecord.Property()]

        public bool IsDel { get; set; }



        [Castle.ActiveRecord.Property()]

        public string Memo { get { return _memo; } set { _memo = value; } }




        /// <summary>
        /// These unmapped values are not saved by ActiveRecord; SaveLine copies pemShop into each
        /// row it inserts.
        /// </summary>
        public string pemShop { get { return _pemShop; } set { _pemShop = value; } }

        public string Url { get { return _url; } set { _url = value; } }
        public string Tag { get { return _tag; } set { _tag = value; } }
        public string Icon { get { return _icon; } set { _icon = value; } }
       
        public string PCode { get { return _pCode; } set { _pCode = value; } }
  
        public bool isOperate { get { return _isOperate; } set { _isOperate = value; } }

        public string HostFieldName { get { return _hostFieldName; } set { _hostFieldName = value; } }
        public string HostName { get { return _hostName; } set { _hostName = value; } }


        public double MaxStock { get { return _maxStock; } set { _maxStock = value; } }
        public double WarningStock { get { return _warningStock; } set { _warningStock = value; } }
        #endregion



        /// <summary>

        /// 获取类别编码

        /// </summary>

        /// <param name="pCode"></param>

        /// <param name="pId"></param>

        /// <returns></returns>

        public virtual string GetCode(string pCode, int pId)

        {

            // The base version always yields an empty string; because the method is virtual, a
            // derived type may override it.
            return "";

        }

        #region 共用方法

        /// <summary>
        /// Moves node id under pId with the given sort and rewrites the paths of the node and all
        /// its descendants in one batch; an empty table name runs nothing.
        /// </summary>
        public void TransModular(object id, object pId, int sort, string table)
        {
            if (table == "") return;

            int nodeId = Convert.ToInt32(id);
            int parentId = Convert.ToInt32(pId);
          
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("declare @oldpath nvarchar(max);declare @newpath nvarchar(max);");

            // @oldpath is the prefix every descendant carries: node 5 at path '|1|' gives '|1|5|',
            // and an empty path is treated as '|'.
            sb.AppendFormat("select @oldpath=isnull(nullif(path,''),'|')+Convert(varchar,id)+'|' from {1} where id={0} ;", nodeId, table);
            // @newpath is the same prefix for the new parent; it stays NULL when pId matches no
            // row, as with 0 for a move to the top.
            sb.AppendFormat("select @newpath=isnull(nullif(path,''),'|')+Convert(varchar,id)+'|' from {1} where id={0} ;", parentId, table);

            // Swaps the old prefix for the new parent's prefix plus the node id: moving 5 under 3
            // at '|1|' turns '|1|5|9|' into '|1|3|5|9|', and with no parent it becomes '|5|9|'.
            // The node itself never matches, because its own path is shorter than @oldpath.
            sb.AppendFormat("update {1} set path=REPLACE(Path,@oldpath,isnull(@newpath,'|')+'{0}|') where path like @oldpath+'%' ;", nodeId, table);

            // The node takes the new parent's prefix, or empty text at top level, which matches
            // how root rows store Path.
            sb.AppendFormat("update {3} set parentid={0},sort={1},path=isnull(@newpath,'') where id={2} ;", parentId, sort, nodeId, table);

                TransExecuteNonQuery(sb.ToString());

           
        }
        /// <summary>
        /// Inserts et child rows under id, named prev plus a counter starting at st, each sorted by
        /// its counter: prev 'A', st 8 and et 3 give A08, A09 and A10 with sort 8 to 10.
        /// </summary>
        public void SaveLine(object id, string prev, int st, int et,string table)
        {
            StringBuilder sb = new StringBuilder();
            int parentId = Convert.ToInt32(id);


            for (int i = st; i < st + et; i++)
            {
                // Only values below 10 get a leading zero; 100 and above keep all their digits.
                string lineName = prev + (i < 10 ? "0" + i : i.ToString());
                // Single quotes are doubled so the name and pemShop stay inside their SQL
                // literals; a null pemShop is stored as empty text.
                sb.AppendFormat("insert into {0}(parentid,name,sort,pemShop)values({1},'{2}',{3},'{4}') ;", table, parentId, lineName.Replace("'", "''"), i, (pemShop ?? "").Replace("'", "''"));
            }

            TransExecuteNonQuery(sb.ToString());
        }
        #endregion

        #region 基本方法

        /// <summary>

        /// 获取匹配的类别列表

        /// </summary>

        /// <returns></returns>
        public DataTable GetDataTable()
        {
            return GetDataTable("");
        }
        public DataTable GetDataTable(string sWhere)
        {
            return GetDataTable(0, sWhere);
        }
        public DataTable GetDataTable(int top, string sWhere)
        {
            // A top above zero adds TOP n, and zero or less returns every matching row; rows come
            // ordered by ParentID then Sort, so siblings are grouped in order.
            string topsWhere = top > 0 ? "Top " + top : "";

            string sql = "select {2} * from {0} {1} order by ParentID,Sort";

            DataSet ds = DbConn.ExecuteDataset(
                String.Format(
                    sql
                    , TName
                    , sWhere == "" ? "" : " where " + sWhere
                    , topsWhere
                )
            );

            // Null means the query gave no table, which is not the same as an empty table.
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];

            return null;
        }


        public static DataTable GetTable(string sName, string sWhere)

        {

            // Same query as GetDataTable without TOP, but against a table the caller names instead
            // of TName.
            string sql = "select * from {0} {1} Order By ParentID,Sort";

            DataSet ds = DbConn.ExecuteDataset(

                String.Format(

                     sql

                    , sName

                    , sWhere == "" ? "" : " where " + sWhere

                )

            );



            if (ds != null && ds.Tables.Count > 0)

                return ds.Tables[0];



            return null;

        }



        /// <summary>

        /// 获取类

        /// </summary>

        /// <param name="id"></param>

        /// <returns></returns>

        public object GetEntity(object id)

        {

            // Converting id to int keeps the filter numeric; a missing row makes Rows[0] throw, so
            // the id must exist.
            DataTable dt = GetDataTable("ID=" + Convert.ToInt32(id));



            ID = Convert.ToInt32(dt.Rows[0]["ID"]);

            Name = dt.Rows[0]["Name"].ToString();

            ParentID = Convert.ToInt32(dt.Rows[0]["ParentID"]);

            // Url, Tag and isOperate are copied only when the table has those columns; every other
            // column read below must exist.
            if (dt.Columns.Contains("Url"))
                Url = dt.Rows[0]["Url"].ToString();
            if (dt.Columns.Contains("Tag"))
                Tag = dt.Rows[0]["Tag"].ToString();
            if (dt.Columns.Contains("isOperate"))
                isOperate = Convert.ToBoolean(dt.Rows[0]["isOperate"]);

            Code = dt.Rows[0]["Code"].ToString();

            Path = dt.Rows[0]["Path"].ToString();

            Sort = Convert.ToInt32(dt.Rows[0]["Sort"]);

            IsDel = Convert.ToBoolean(dt.Rows[0]["IsDel"]);
            OldOrder = Convert.ToBoolean(dt.Rows[0]["OldOrder"]);

            Memo = dt.Rows[0]["Memo"].ToString();


            // Members this method does not load, such as pemShop, Icon and the stock figures, keep
            // whatever they held before the call.
            return this;

        }



        /// <summary>

        /// 获取父类值

        /// </summary>

        /// <param name="pId"></param>

        /// <returns></returns>

        public object GetParentName(int pId)

        {

            string sql = "select Name from {0} where ID={1}";

            return DbConn.ExecuteScalar(string.Format(sql, TName, pId));

        }



        public object GetParentPath(int pId)

        {

            string sql = "select Path from {0} where ID={1}";

            return DbConn.ExecuteScalar(string.Format(sql, TName, pId));

        }



        /// <summary>

        /// 获取父类值

        /// </summary>

        /// <param name="fields"></param>

        /// <param name="pId"></param>

        /// <returns></returns>

        public DataRow GetParentFields(string fields, int pId)

        {

            // fields goes into the select list as given, for example 'Name,Path'; the first row is
            // returned, or null when no row matches.
            string sql = "select {2} from {0} where ID={1}";

            DataTable dt = ExecuteDataset(

                string.Format(sql, TName, pId, fields)

            ).Tables[0];



            if (dt != null && dt.Rows.Count > 0)

                return dt.Rows[0];

            return null;

        }

        public static object GetFieldByName(string field,string table, string name)
        {

            // Matches on exact Name in any table; a null name formats as empty text, so it queries
            // Name=''.
            string sql = "select {0} from {1} where Name='{2}'";

            return DbConn.ExecuteScalar(string.Format(sql, field, table, name == null ? null : name.Replace("'", "''")));

        }

        public static int GetIDByName( string table, string name)
        {
            var rs = GetFieldByName("ID", table, name);
            // Unboxing needs the ID column to come back as an int; 0 means no value was returned.
            if (rs != null)
                return (int)rs;

            return 0;
        }


        /// <summary>

        /// 更新路径

        /// </summary>

        /// <param name="table"></param>

        public static void UpdatePath(string table)

        {

            // Fills in Path for non-root rows whose path is empty, working on the whole table
            // loaded into memory.
            string strSql =

                @"select * from " + table;



            DataTable dt = ExecuteDataset(strSql).Tables[0];

            DataView dv = new DataView(dt);

            DataView dv1 = new DataView(dt);



            dv.RowFilter = "parentid<>0 and path=''";

            StringBuilder strUpdate = new StringBuilder();
            string path = "";

            foreach (DataRowView drv in dv)

            {

                dv1.RowFilter = "id=" + drv["parentid"];



                // A row whose parent id matches no row gets no path and no update.
                if (dv1.Count > 0)

                {

                    // When the parent is a root, the path is just its id between bars, such as
                    // '|1|'.
                    if (dv1[0]["parentid"].ToString() == "0")

                    {

                        path = "|" + dv1[0]["id"] + "|";

                    }

                    else

                    {

                        // Otherwise the path is the parent's path plus its id, so '|1|' and 5 give
                        // '|1|5|'; this relies on the parent's path being stored already or
                        // assigned earlier in this loop.
                        path = dv1[0]["path"] + "" + dv1[0]["id"] + "|";

                    }

                    // later children of this row read the path it gets here
                    drv.Row["path"] = path;


                    strUpdate.Append(

                        "update " + table + " set path ='"

                        + path + "' where id="

                        + drv["id"] + " ;");

                }



                if (strUpdate.Length > 0)

                {

                    ExecuteNonQuery(strUpdate.ToString());

                }

            }

        }


        public void DelChild(int id)
        {

            // Deletes every row whose Path contains |id|, which means every descendant of id; the
            // row itself stays because its own path never holds its id, so DelChild(5) removes the
            // '|1|5|9|' row but keeps row 5.
            string sql = string.Format("delete from {0} where Path like '%|{1}|%' ", TName, id);
            ExecuteNonQuery(sql);
        }
        #endregion

    }

}
