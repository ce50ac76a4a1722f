/*
 * Maps CE_ErpNotice rows, which hold a title, body text, a receiver and a receiver string,
 * creation and notice times, a read counter, the sender's id and a notice type. Del removes only
 * the notice row itself; the per-user rows in CE_ErpNoticeCell are removed separately through
 * CeErpNoticeCell.DelByNid.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpNotice
    /// </summary>	
    [ActiveRecord("CE_ErpNotice")]
    public class CeErpNotice : ComBase<CeErpNotice>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }
        private string _title = "";
        [Property]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _con = "";
        [Property]
        public string Con
        {
            get { return _con; }
            set { _con = value; }
        }
        private string _receiver = "";
        [Property]
        public string Receiver
        {
            get { return _receiver; }
            set { _receiver = value; }
        }

        private DateTime? _createdTime;
        [Property]
        public DateTime? CreatedTime
        {
            get { return _createdTime; }
            set { _createdTime = value; }
        }

        private DateTime? _noticeTime;
        [Property]
        public DateTime? NoticeTime
        {
            get { return _noticeTime; }
            set { _noticeTime = value; }
        }
        /// <summary>
        /// A plain stored counter that is not derived here from CE_ErpNoticeCell, so it changes
        /// only when a caller sets it and saves.
        /// </summary>
        private int _readedCount = 0;
        [Property]
        public int ReadedCount
        {
            get { return _readedCount; }
            set { _readedCount = value; }
        }
        private int _senderId = 0;
        [Property]
        public int senderId
        {
            get { return _senderId; }
            set { _senderId = value; }
        }

        /// <summary>
        /// Receiver and ReceiverStr are two separate text columns, both defaulting to an empty
        /// string.
        /// </summary>
        private string _receiverStr = "";
        [Property]
        public string ReceiverStr
        {
            get { return _receiverStr; }
            set { _receiverStr = value; }
        }

        private string _noticeType = "";
        [Property]
        public string NoticeType
        {
            get { return _noticeType; }
            set { _noticeType = value; }
        }

        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            // The id is converted to an integer before it is placed into the delete statement.
            sql.AppendFormat("delete from CE_ErpNotice where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }


    }
}
