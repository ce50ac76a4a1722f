/*
 * Maps the CE_ErpSupplier table to a Castle ActiveRecord entity whose columns are the public
 * properties, each reading and writing a private backing field. All behaviour beyond this mapping
 * and the static Del is inherited from ComBase. Del builds its own SQL and runs independently of
 * any loaded instance.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;


namespace BizCom
{
    /// <summary>
    /// 供应商
    /// </summary>
    [ActiveRecord("CE_ErpSupplier")]
    public class CeErpSupplier : ComBase<CeErpSupplier>
    {
        #region fields
        /// <summary>
        /// Unlike the other backing fields, this one has no initializer. XianhuoMemo is therefore
        /// null on a new supplier, while the other string columns start as an empty string.
        /// </summary>
        private string _xianhuoMemo;
        /// <summary>
        /// Native key: the database assigns ID when the row is inserted, so it stays 0 on a new
        /// instance until it is saved.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public Int32 ID { get; set; }

        [Property()]
        public string ComName
        {
            get { return _comName; }
            set { _comName = value; }
        }
        [Property()]
        public string Leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        [Property()]
        public string SType
        {
            get { return _sType; }
            set { _sType = value; }
        }
        [Property()]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        [Property()]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        [Property()]
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
        [Property()]
        public DateTime? AddTime { get; set; }
        [Property()]
        public int BSort
        {
            get { return _bSort; }
            set { _bSort = value; }
        }
        /// <summary>
        ///是否提供售后服务
        /// </summary>
        [Property()]
        public int IsAfterSale
        {
            get { return _isAfterSale; }
            set { _isAfterSale = value; }
        }
        /// <summary>
        /// 是否停用
        /// </summary>
        [Property()]
        public int IsClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }

        [Property()]
        public string XianhuoMemo
        {
            get { return _xianhuoMemo; }
            set { _xianhuoMemo = value; }
        }
        #endregion

        #region base
        private string _comName = "";
        private string _leader = "";
        private string _sType = "";
        private string _phone = "";
        private string _address = "";
        private string _summary = "";
        private int _bSort = 0;
        private int _isAfterSale = 0;
        private int _isClose = 0;
        #endregion

        #region method

        #region del
        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Convert.ToInt64 turns the id into a number before it goes into the statement. A
            // non-numeric string throws FormatException before anything runs, and a null id
            // becomes 0.
            strSql.AppendFormat("delete from CE_ErpSupplier where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

        #endregion
    }    
}
