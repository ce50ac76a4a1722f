/*
 * Maps CE_ErpExpressInfo rows describing shipments for an order tid. Each row holds the tracking
 * number (out_sid), carrier code and name, the import file and importing user, print status and
 * time, delivery type and memo, province, and a multi-delivery flag. Del hard-deletes by id, and
 * GetByCtid loads one shipment by tid.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpExpressInfo
    /// </summary>	
    [ActiveRecord("CE_ErpExpressInfo")]
    public class CeErpExpressInfo : ComBase<CeErpExpressInfo>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        private string _tid = "";
        [Property]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        private string _out_sid = "";
        [Property]
        public string out_sid
        {
            get { return _out_sid; }
            set { _out_sid = value; }
        }
        private string _company_code = "";
        [Property]
        public string company_code
        {
            get { return _company_code; }
            set { _company_code = value; }
        }
        private string _company_name = "";
        [Property]
        public string company_name
        {
            get { return _company_name; }
            set { _company_name = value; }
        }
        private string _import_file = "";
        [Property]
        public string import_file
        {
            get { return _import_file; }
            set { _import_file = value; }
        }
        private string _supplierUserName = "";
        [Property]
        public string supplierUserName
        {
            get { return _supplierUserName; }
            set { _supplierUserName = value; }
        }

        /// <summary>
        /// state is free text, while print_state below is an integer flag; the two are separate
        /// columns.
        /// </summary>
        private string _state = "";
        [Property]
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }

        private string _delivery_memo = "";
        [Property]
        public string delivery_memo
        {
            get { return _delivery_memo; }
            set { _delivery_memo = value; }
        }

        private DateTime? _import_time;
        [Property]
        public DateTime? import_time
        {
            get { return _import_time; }
            set { _import_time = value; }
        }
        private int _importUserId = 0;
        [Property]
        public int importUserId
        {
            get { return _importUserId; }
            set { _importUserId = value; }
        }
        private int _print_state = 0;
        [Property]
        public int print_state
        {
            get { return _print_state; }
            set { _print_state = value; }
        }
        private string _province = "";
        [Property]
        public string province
        {
            get { return _province; }
            set { _province = value; }
        }
        private string _order_memo = "";
        [Property]
        public string order_memo
        {
            get { return _order_memo; }
            set { _order_memo = value; }
        }

        private DateTime? _print_time;
        [Property]
        public DateTime? print_time
        {
            get { return _print_time; }
            set { _print_time = value; }
        }
        private string _printUser = "";
        [Property]
        public string printUser
        {
            get { return _printUser; }
            set { _printUser = value; }
        }
        private string _deliveryType = "";
        [Property]
        public string deliveryType
        {
            get { return _deliveryType; }
            set { _deliveryType = value; }
        }
        /// <summary>
        /// Integer flag defaulting to 0. When several shipment rows share a tid, GetByCtid still
        /// returns only one of them.
        /// </summary>
        private int _isMultiDelivery = 0;
        [Property]
        public int isMultiDelivery
        {
            get { return _isMultiDelivery; }
            set { _isMultiDelivery = value; }
        }
        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete from CE_ErpExpressInfo where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
        public static CeErpExpressInfo GetByCtid(string ctid)
        {
            // Restrictions.Eq passes ctid as a bound parameter, so it needs no quote doubling.
            // FindFirst has no ordering here, so which of several matching rows comes back is not
            // fixed, and null is returned when none match.
            CeErpExpressInfo model = CeErpExpressInfo.FindFirst(Restrictions.Eq("tid", ctid));

            return model;
        }
    }
}
