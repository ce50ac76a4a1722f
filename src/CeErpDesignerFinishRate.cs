/*
 * Maps CE_ErpDesignerFinishRate rows, which hold per-did figures: order counts split into all,
 * waiting for design, in design and finished, plus Amount, FinalizationRate and PayPrice, and a
 * CTime stamp. No figure is computed here; callers fill the properties and save them, and Del
 * removes a row by id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpDesignerFinishRate
    /// </summary>	
    [ActiveRecord("CE_ErpDesignerFinishRate")]
    public class CeErpDesignerFinishRate : ComBase<CeErpDesignerFinishRate>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        private int _did = 0;
        [Property]
        public int did
        {
            get { return _did; }
            set { _did = value; }
        }

        /// <summary>
        /// Amount, FinalizationRate and PayPrice are stored as text, so any arithmetic or sorting
        /// on them needs parsing by the caller first.
        /// </summary>
        private string _amount = "";
        [Property]
        public string Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        /// <summary>
        /// The four counters are independent integers, and nothing here checks that the three stage
        /// counts add up to AllOrder.
        /// </summary>
        private int _allOrder = 0;
        [Property]
        public int AllOrder
        {
            get { return _allOrder; }
            set { _allOrder = value; }
        }
        private int _waitDesign = 0;
        [Property]
        public int WaitDesign
        {
            get { return _waitDesign; }
            set { _waitDesign = value; }
        }
        private int _designing = 0;
        [Property]
        public int Designing
        {
            get { return _designing; }
            set { _designing = value; }
        }
        private int _designFinish = 0;
        [Property]
        public int DesignFinish
        {
            get { return _designFinish; }
            set { _designFinish = value; }
        }
        private string _finalizationRate = "";
        [Property]
        public string FinalizationRate
        {
            get { return _finalizationRate; }
            set { _finalizationRate = value; }
        }

        private string _payPrice = "";
        [Property]
        public string PayPrice
        {
            get { return _payPrice; }
            set { _payPrice = value; }
        }

        private DateTime? _cTime;
        [Property]
        public DateTime? CTime
        {
            get { return _cTime; }
            set { _cTime = value; }
        }

        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            // The id is converted to an integer before it is placed in the statement. A null id
            // deletes where id=0, which matches nothing unless such a row exists.
            sql.AppendFormat("delete from CE_ErpDesignerFinishRate where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
    }
}
