/*
 * Maps CE_ErpNoticeCell rows that track, for one notice (nid) and one user (uid), whether it has
 * been read (IsRead) and when (ReadTime). DelByNid deletes every row of one notice and Del deletes
 * a single row by id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpNoticeCell
    /// </summary>	
    [ActiveRecord("CE_ErpNoticeCell")]
    public class CeErpNoticeCell : ComBase<CeErpNoticeCell>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the ID of a CeErpNotice row. DelByNid uses this column to clear every recipient
        /// row of one notice.
        /// </summary>
        private int _nid = 0;
        [Property]
        public int nid
        {
            get { return _nid; }
            set { _nid = value; }
        }

        /// <summary>
        /// Integer flag defaulting to 0, which a new row keeps until a caller sets it. ReadTime
        /// stays null until a value is assigned.
        /// </summary>
        private int _isRead = 0;
        [Property]
        public int IsRead
        {
            get { return _isRead; }
            set { _isRead = value; }
        }

        private DateTime? _readTime;
        [Property]
        public DateTime? ReadTime
        {
            get { return _readTime; }
            set { _readTime = value; }
        }
        private int _uid = 0;
        [Property]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        public static void DelByNid(object id)
        {
            StringBuilder sql = new StringBuilder();
            // Removes the rows of every user for that notice. A null id becomes 0.
            sql.AppendFormat("delete from CE_ErpNoticeCell where nid=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }

        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete from CE_ErpNoticeCell where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
    }
}
