/*
 * Maps one row of CE_ErpZhangDan. A row holds a trade id with quantity, price and total, logistics
 * company, number, amount and weight, file name, province, supplier, an unusual note and an
 * explanation, shop, state and several dates. Rows are found by generated ID or by tid, removed
 * with a raw-SQL delete, and copied with Clone. Properties only store values and do no checking.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("CE_ErpZhangDan")]
    public class CeErpZhangDan : ComBase<CeErpZhangDan>,ICloneable
    {
        private string _tid = "";
        private int _num = 0;
        private double _price = 0;
        private double _total = 0;
        private string _batchNo = "";
        private string _logistics = "";
        private string _logisticsNo = "";
        private double _logisticsAmount = 0;
        private double _weight = 0;
        private string _fileName = "";
        private string _province = "";
        private string _supplierName = "";
        private string _unusual = "";
        private string _explain = "";
        private int _importUserId = 0;
        private int _shopId = 0;
        private int _state;


        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property]
        public string tid
        {
            get
            {
                return _tid
            ;
            }
            set
            {
                _tid = value;
            }
        }

        [Property]
        public int num
        {
            get
            {
                return _num;
            }
            set
            {
                _num = value;
            }
        }
        [Property]
        public double price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
            }
        }
        /// <summary>
        /// total is stored as given, and nothing here keeps it equal to num times price.
        /// </summary>
        [Property]
        public double total
        {
            get { return _total; }
            set { _total = value; }
        }
        [Property]
        public string batchNo
        {
            get
            {
                return _batchNo;
            }
            set
            {
                _batchNo = value;
            }
        }
        [Property]
        public string logistics
        {
            get { return _logistics; }
            set { _logistics = value; }
        }
        [Property]
        public string logisticsNo
        {

            get
            {
                return _logisticsNo;
            }
            set
            {
                _logisticsNo = value;
            }
        }
        [Property]
        public double logisticsAmount
        {
            get { return _logisticsAmount; }
            set { _logisticsAmount = value; }
        }
        [Property]
        public double weight
        {
            get { return _weight; }
            set { _weight = value; }

        }
        [Property]
        public string fileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
        [Property]
        public string province
        {
            get { return _province; }
            set { _province = value; }
        }
        [Property]
        public string supplierName
        {
            get
            {
                return _supplierName;
            }
            set
            {
                _supplierName = value;
            }
        }
        [Property]
        public string unusual
        {
            get { return _unusual; }
            set
            {
                _unusual = value;
            }
        }
        [Property]
        public string explain
        {
            get { return _explain; }
            set { _explain = value; }
        }
        /// <summary>
        /// importDate, accountedDate and finishDate are nullable, so a date that was never set
        /// saves as null rather than a default date.
        /// </summary>
        [Property]
        public DateTime? importDate
        {
            get;
            set;
        }
        [Property]
        public DateTime? accountedDate
        {
            get;
            set;
        }
        [Property]
        public int importUserId
        {
            get;
            set;
        }
        /// <summary>
        /// shopId and state start at zero, so a new row saved without them writes 0 to both
        /// columns.
        /// </summary>
        [Property]
        public int shopId
        {
            get { return _shopId; }
            set
            {
                _shopId = value;
            }
        }
        [Property]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        [Property]
        public DateTime? finishDate
        {
            get;
            set;
        }

        
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">记录编号</param>
        public static void Del(object id)
        {
            long key;
            // Only an id that parses as a whole number reaches the SQL text, so id "42" deletes
            // the row with id 42, and a null id or "x" returns quietly.
            if (id == null || !long.TryParse(id.ToString(), out key))
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("delete from CE_ErpZhangDan where id={0}", key);
            ExecuteNonQuery(strSql.ToString());
        }
        /// <summary>
        ///通过ID查单条信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static CeErpZhangDan GetById(int id)
        {
            // Returns null when no row has this id.
            return FindFirst(Restrictions.Eq("ID", id)
                );
        }
        public static CeErpZhangDan GetBytid(string tid)
        {
            // This is an exact match on tid. If several rows share a tid, only the first row the
            // database returns comes back.
            return FindFirst(Restrictions.Eq("tid", tid)
                );
        }

        public Object Clone()
        {
            // MemberwiseClone makes a shallow copy. Every field, ID included, is copied, and
            // reference values such as the strings are shared with the original rather than
            // duplicated. Because strings are immutable, assigning new text to a copy's property
            // leaves the original unchanged.
            return this.MemberwiseClone();
        }
    }

}
