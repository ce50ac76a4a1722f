/*
 * Maps a titled entry with content, creator, department and creation time to the CE_ErpProcessList
 * table through Castle ActiveRecord, and adds a raw SQL delete by numeric id.
 */
using System;
using System.Text;
using NHibernate;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("CE_ErpProcessList")]
    public class CeErpProcessList : ComBase<CeErpProcessList>
    {
        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        string _title = "";
        /// <summary>
        /// 标题
        /// </summary>
        [Property()]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        string _con = "";
        /// <summary>
        /// 内容
        /// </summary>
        [Property()]
        public string Con
        {
            get { return _con; }
            set { _con = value; }
        }
        /// <summary>
        /// Nullable, so an entry with no time assigned stores NULL rather than a default date.
        /// </summary>
        DateTime? _createdTime = null;
        /// <summary>
        /// 创建时间
        /// </summary>
        [Property()]
        public DateTime? CreatedTime
        {
            get { return _createdTime; }
            set { _createdTime = value; }
        }
        int _createUserId = 0;
        /// <summary>
        /// 创建人编号
        /// </summary>
        [Property()]
        public int CreateUserId
        {
            get { return _createUserId; }
            set { _createUserId = value; }
        }
        int _orgId = 0;
        /// <summary>
        /// 部门编号
        /// </summary>
        [Property()]
        public int OrgId
        {
            get { return _orgId; }
            set { _orgId = value; }
        }

        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Convert.ToInt64 turns null into 0, deleting id 0, and makes non-numeric input throw
            // FormatException before the SQL is built.
            strSql.AppendFormat("delete from CE_ErpProcessList where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
