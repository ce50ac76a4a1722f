/*
 * Maps one row of the CE_ErpMessageTip table through Castle ActiveRecord, with ComBase as its base
 * class, and adds no logic of its own. Each property reads and writes a private field, and the
 * field initializers give the values a new record saves when the caller sets nothing.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// 消息提示
    /// </summary>
    [ActiveRecord("CE_ErpMessageTip")]
    public class CeErpMessageTip : ComBase<CeErpMessageTip>
    {
        /// <summary>
        /// Strings start as empty text, numbers as zero and isVisit as false, so a tip saved
        /// without setting them writes these values instead of nulls.
        /// </summary>
        private string _tid="";
        private int _type=0;
        private int _userId=0;
        private int _sectionId=0;
        private bool _isVisit=false;
        private string _content="";

        /// <summary>
        /// Native lets the database generate the key, so a new tip keeps ID at zero until it is
        /// first saved.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property]
        public string tid
        {
            get
            {
                return _tid;
            }
            set
            {
                _tid = value;
            }
        }
        [Property]
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        [Property]
        public int userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }
        [Property]
        public int sectionId
        {
            get
            {
                return _sectionId;
            }
            set
            {
                _sectionId = value;
            }
        }
        [Property]
        public Boolean isVisit
        {
            get
            {
                return _isVisit;
            }
            set
            {
                _isVisit = value;
            }
        }
        [Property]
        public string content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }
    }
}
