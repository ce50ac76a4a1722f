/*
 * Maps the after-sale extension rows in Ce_ErpTradeAfterSaleExtend. Each row has its own generated
 * ID and links to a trade through tid. Callers fetch a row with getByTid, then read or change its
 * refund, image, complaint, shipment, verification, supplier and disagreement columns and save it
 * through the base class. The field initializers decide what an unset column saves.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;


namespace BizCom
{
    [ActiveRecord("Ce_ErpTradeAfterSaleExtend")]
    public class CeErpTradeAfterSaleExtend: ComBase<CeErpTradeAfterSaleExtend>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        #region
        private string _tid = "";
        [Property]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        /// <summary>
        /// RefundFees is held as text rather than a number, so the class applies no numeric checks
        /// to it.
        /// </summary>
        private string _RefundFees = "";
        [Property]
        public string RefundFees
        {
            get { return _RefundFees; }
            set { _RefundFees = value; }
        }
        private string _afterSaleBackImg = "";
        [Property]
        public string AfterSaleBackImg
        {
            get { return _afterSaleBackImg; }
            set { _afterSaleBackImg = value; }
        }
        private int _isComplain = 0;
        [Property]
        public int IsComplain
        {
            get { return _isComplain; }
            set { _isComplain = value; }
        }
        private int _isBad = 0;
        [Property]
        public int IsBad
        {
            get { return _isBad; }
            set { _isBad = value; }

        }
        private int _afterSalSend = 0;
        [Property]
        public int AfterSalSend
        {
            get { return _afterSalSend; }
            set { _afterSalSend = value; }
        }
        private string _expressNo = "";
        [Property]
        public string ExpressNo
        {
            get { return _expressNo; }
            set { _expressNo = value; }
        }
        private string _verifyStates = "";
        [Property]
        public string VerifyStates
        {
            get { return _verifyStates; }
            set { _verifyStates = value; }
        }
        private bool _isOriginal = false;
        [Property]
        public bool IsOriginal
        {
            get { return _isOriginal; }
            set { _isOriginal = value; }
        }
        /// <summary>
        /// This field has no initializer, so TextResult is null on a new record, unlike the
        /// neighbouring string columns that start as empty text. The same holds for diffPhysical.
        /// </summary>
        private string _textResult;
        [Property]
        public string TextResult
        {
            get { return _textResult; }
            set { _textResult = value; }
        }
        private double _diffResultPrice;
        [Property]
        public double diffResultPrice
        {
            get { return _diffResultPrice; }
            set { _diffResultPrice = value; }
        }
        private string _diffPhysical;
        [Property]
        public string diffPhysical {
            get { return _diffPhysical; }
            set { _diffPhysical = value; }
        }
        private string _supplierResponsible = "";
        [Property]
        public string supplierResponsible
        {
            get { return _supplierResponsible; }
            set { _supplierResponsible = value; }
        }
        private int _changeNum = 0;

        #endregion
        [Property]
        public int ChangeNum
        {
            get { return _changeNum; }
            set { _changeNum = value; }
        }
        #region
        /// <summary>
        /// DisagreeTime is nullable, so a record with no disagreement time saves null instead of a
        /// default date.
        /// </summary>
        [Property]
        public DateTime? DisagreeTime { get; set; }
        public int _disagreeTimeOut = 0;
        [Property]
        public int DisagreeTimeOut
        {
            get
            {
                return _disagreeTimeOut;
            }
            set
            {
                _disagreeTimeOut = value;
            }
        }
        #endregion
        public static CeErpTradeAfterSaleExtend getByTid(string tid)
        {
            // A null tid is replaced by empty text, so the query always compares against a string.
            // When several rows share a tid, the one returned is the first the database yields.
            return FindFirst(
                Restrictions.Eq("tid", tid ?? "")
                );
        }

    }
}
