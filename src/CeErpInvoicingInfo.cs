/*
 * Maps CE_ErpInvoicingInfo rows that hold the invoicing details of a company. These are its name,
 * a contact name, tax number, address, phone, bank and account, a BillKey, legal representative,
 * tax rate and a LimitPrice ceiling. All fields are plain text except LimitPrice, and Del
 * hard-deletes a row by its numeric id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpInvoicingInfo
    /// </summary>	
    [ActiveRecord("CE_ErpInvoicingInfo")]
    public class CeErpInvoicingInfo : ComBase<CeErpInvoicingInfo>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        private string _comName = "";
        [Property]
        public string ComName
        {
            get { return _comName; }
            set { _comName = value; }
        }
        private string _cName = "";
        [Property]
        public string CName
        {
            get { return _cName; }
            set { _cName = value; }
        }
        private string _tax = "";
        [Property]
        public string Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }
        private string _address = "";
        [Property]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _phone = "";
        [Property]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        private string _bank = "";
        [Property]
        public string Bank
        {
            get { return _bank; }
            set { _bank = value; }
        }
        private string _bankAcc = "";
        [Property]
        public string BankAcc
        {
            get { return _bankAcc; }
            set { _bankAcc = value; }
        }
        private string _billKey = "";
        [Property]
        public string BillKey
        {
            get { return _billKey; }
            set { _billKey = value; }
        }
        private string _legal = "";
        [Property]
        public string legal
        {
            get { return _legal; }
            set { _legal = value; }
        }
        /// <summary>
        /// The tax rate is kept as a string, so it must be parsed before it can be used in any
        /// calculation.
        /// </summary>
        private string _taxrate = "";
        [Property]
        public string taxrate
        {
            get { return _taxrate; }
            set { _taxrate = value; }
        }
        /// <summary>
        /// Stored as a double and defaults to 0 for a new record; nothing in this class compares
        /// amounts against it.
        /// </summary>
        private double _limitPrice = 0;
        [Property]
        public double LimitPrice
        {
            get { return _limitPrice; }
            set { _limitPrice = value; }
        }
        
        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            // The id is converted to an integer before being concatenated into the statement, so
            // text that is not numeric throws instead of reaching SQL.
            sql.AppendFormat("delete from CE_ErpInvoicingInfo where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
    }
}
