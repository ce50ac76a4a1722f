/*
 * Maps a timestamped log entry with a type string and a content string to CE_ErpTmcLog through
 * Castle ActiveRecord, plus a raw SQL delete by id.
 */
using System;
using System.Text;
using NHibernate;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("CE_ErpTmcLog")]
    public class CeErpTmcLog : ComBase<CeErpTmcLog>
    {
        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        /// <summary>
        /// The column follows the property name tmctime, not the field name _TmcTime.
        /// </summary>
        DateTime? _TmcTime = null;
        /// <summary>
        /// 时间
        /// </summary>
        [Property()]
        public DateTime? tmctime
        {
            get { return _TmcTime; }
            set { _TmcTime = value; }
        }
        string _tmctype = "";
        /// <summary>
        /// 类型
        /// </summary>
        [Property()]
        public string tmctype
        {
            get { return _tmctype; }
            set { _tmctype = value; }
        }
        string _tmccon = "";
        /// <summary>
        /// 内容
        /// </summary>
        [Property()]
        public string tmccon
        {
            get { return _tmccon; }
            set { _tmccon = value; }
        }
        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Null ids become 0, and non-numeric ids throw FormatException before the delete
            // statement is built.
            strSql.AppendFormat("delete from CE_ErpTmcLog where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
