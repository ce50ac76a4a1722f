/*
 * Maps rows of the CE_ErpBill table to CeErpBill objects through Castle ActiveRecord, with one
 * property per column, and adds static helpers that fetch or delete rows by tid or by ID. Reads go
 * through NHibernate criteria via the inherited FindFirst. Deletes build raw SQL text and pass it
 * to ComBase's ExecuteNonQuery, which logs it and runs it on a new session's connection. A freshly
 * constructed object holds empty strings and zeros rather than nulls in its non-date columns.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using SQLData;

namespace BizCom
{
    //开票类
    [ActiveRecord("CE_ErpBill")]
    public class CeErpBill : ComBase<CeErpBill>
    {
        #region 成员变量
        /// <summary>
        /// Native key generation leaves the database to assign ID on insert, so a new object keeps
        /// ID 0 until it is saved.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property] public string tid
        { get { return _tid; } set { _tid = value; } }
        [Property] public string title
        { get { return _title; } set { _title = value; } }
        [Property] public string tax
        { get { return _tax; } set { _tax = value; } }
        [Property] public string bank
        { get { return _bank; } set { _bank = value; } }
        [Property] public string bankac
        { get { return _bankac; } set { _bankac = value; } }
        [Property] public string address
        { get { return _address; } set { _address = value; } }
        [Property] public string phone
        { get { return _phone; } set { _phone = value; } }
        /// <summary>
        /// Price is held as text, so any arithmetic on it needs an explicit parse by the caller.
        /// </summary>
        [Property] public string price
        { get { return _price; } set { _price = value; } }
        [Property] public int productId
        { get { return _productId; } set { _productId = value; } }
        [Property] public int num
        { get { return _num; } set { _num = value; } }
        [Property] public string type
        { get { return _type; } set { _type = value; } }
        [Property] public string sendType
        { get { return _sendType; } set { _sendType = value; } }
        [Property] public string email
        { get { return _email; } set { _email = value; } }
        [Property] public string shopName
        { get { return _shopName; } set { _shopName = value; } }
        [Property] public string buyer_nick
        { get { return _buyer_nick; } set { _buyer_nick = value; } }
        /// <summary>
        /// The three timestamp columns are nullable and have no backing field, so they stay null
        /// until set, unlike the string and int columns.
        /// </summary>
        [Property] public DateTime? createTime { get; set; }
        [Property] public DateTime? executeTime { get; set; }
        [Property] public int state
        { get { return _state; } set { _state = value; } }
        [Property] public int userId
        { get { return _userId; } set { _userId = value; } }
        [Property] public string returnReason
        { get { return _returnReason; } set { _returnReason = value; } }
        [Property] public DateTime? modifyTime { get; set; }
        [Property] public int comId
        { get { return _comId; } set { _comId = value; } }
        [Property] public string fplsh
        { get { return _fplsh; } set { _fplsh = value; } }
        [Property] public string fpdm
        { get { return _fpdm; } set { _fpdm = value; } }
        [Property] public string fphm
        { get { return _fphm; } set { _fphm = value; } }
        [Property] public string failerror
        { get { return _failerror; } set { _failerror = value; } }
        [Property] public string img
        { get { return _img; } set { _img = value; } }
        [Property] public string applymemo
        { get { return _applymemo; } set { _applymemo = value; } }
        [Property] public string executeUser
        { get { return _executeUser; } set { _executeUser = value; } }
        [Property] public string billOrderId
        { get { return _billOrderId; } set { _billOrderId = value; } }
        [Property] public string unit
        { get { return _unit; } set { _unit = value; } }
        #endregion

        /// <summary>
        /// These initialisers give every mapped string an empty-string default and every int a zero
        /// default, which is what gets written if a caller saves without setting them.
        /// </summary>
        private string _tid = "";
        private string _title = "";
        private string _tax = "";
        private string _bank = "";
        private string _bankac = "";
        private string _address = "";
        private string _phone = "";
        private string _price = "";
        private int _productId = 0;
        private int _num = 0;
        private string _type = "";
        private string _sendType = "";
        private string _email = "";
        private string _shopName = "";
        private string _buyer_nick = "";
        private int _state = 0;
        private int _userId = 0;
        private string _returnReason = "";
        private int _comId = 0;
        private string _fplsh = "";
        private string _fpdm = "";
        private string _fphm = "";
        private string _failerror = "";
        private string _img = "";
        private string _applymemo = "";
        private string _executeUser = "";
        private string _billOrderId = "";
        private string _unit = "";

        /// <summary>
        /// Returns the first row whose tid equals the argument, or null when none matches; if
        /// several rows share a tid, which one comes back is not fixed here.
        /// </summary>
        public static CeErpBill GetByTid(string tid)
        { 
            return FindFirst(NHibernate.Criterion.Restrictions.Eq("tid", tid));
        }

        /// <summary>
        /// Deletes every row with this tid in one statement, so duplicate tids all go together.
        /// </summary>
        public static void DelByTid(object tid)
        {
            // Single quotes are doubled so the value stays inside the quoted literal; for example,
            // a tid of ab'c becomes ab''c. A null tid leaves safeTid null, and the concatenation
            // then yields tid='', which targets rows whose tid is empty.
            string safeTid = tid != null ? tid.ToString().Replace("'", "''") : null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CE_ErpBill where tid='" + safeTid + "'");
            ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Deletes the single row with this primary key; the key goes through Convert.ToInt32
        /// first, so only an integer reaches the SQL text and a non-numeric value throws
        /// FormatException before anything runs.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpBill where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
