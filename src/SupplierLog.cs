/*
 * Maps SupplierLog rows under a database-generated ID. Each row holds a user id and name, old and
 * new content, and a modify time. Besides the inherited persistence, the class adds only a delete
 * by numeric id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("SupplierLog")]
    public class SupplierLog : ComBase<SupplierLog>
    {
        /// <summary>
        /// The fields start as zero and empty text, so a log saved without them writes those values
        /// rather than nulls.
        /// </summary>
        private int _userID=0;
        private string _userName="";
        private string _oldContent="";
        private string _newContent="";

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
       [Property]
        public int UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }
        [Property]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }
        [Property]
        public string OldContent
        {
            get
            {
                return _oldContent;
            }
            set
            {
                _oldContent = value;
            }
        }
        [Property]
        public string NewContent
        {
            get
            {
                return _newContent;
            }
            set
            {
                _newContent = value;
            }
        }
        /// <summary>
        /// ModifyTime is nullable, so a row saved without a time keeps null rather than a default
        /// date.
        /// </summary>
        [Property]
        public DateTime? ModifyTime
        {
            get;
            set;
        }

        public static void Del(object id)
        {
            long key;
            // TryParse keeps anything but a whole number out of the SQL text, so id 8 deletes the
            // row with id 8, and a null id or "8a" returns without a query.
            if (id == null || !long.TryParse(id.ToString(), out key))
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("delete from SupplierLog where id={0}", key);
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
