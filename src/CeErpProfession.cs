/*
 * Maps a tree of named professions to CE_ErpProfession through Castle ActiveRecord, with each row
 * linked to its parent by PID, and adds a raw SQL delete by id.
 */
using System;
using System.Text;
using NHibernate;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("CE_ErpProfession")]
    public class CeErpProfession : ComBase<CeErpProfession>
    {

        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        /// <summary>
        /// Defaults to 0. Deleting a row with Del leaves any rows whose PID points to it in place.
        /// </summary>
        int _pID = 0;
        /// <summary>
        /// 上级ID
        /// </summary>
        [Property()]
        public int PID
        {
            get { return _pID; }
            set { _pID = value; }
        }
        string _name = "";
        /// <summary>
        /// 专业名称
        /// </summary>
        [Property()]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        DateTime? _addTime = null;
        /// <summary>
        /// 创建时间
        /// </summary>
        [Property()]
        public DateTime? AddTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }

        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Null ids become 0, and non-numeric ids throw FormatException before the statement
            // runs.
            strSql.AppendFormat("delete from CE_ErpProfession where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
