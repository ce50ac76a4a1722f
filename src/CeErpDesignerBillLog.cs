/*
 * Maps CE_ErpDesignerBillLog rows, each recording for a tid an orderState value, a text entry in
 * cont, the acting user's id and name, and a creation time. Del hard-deletes a single log row by
 * its numeric id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpDesignerBillLog
    /// </summary>	
    [ActiveRecord("CE_ErpDesignerBillLog")]
    public class CeErpDesignerBillLog : ComBase<CeErpDesignerBillLog>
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
        private int _orderState = 0;
        [Property]
        public int orderState
        {
            get { return _orderState; }
            set { _orderState = value; }
        }

        private DateTime? _create_time;
        [Property]
        public DateTime? create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }
        private string _cont = "";
        [Property]
        public string cont
        {
            get { return _cont; }
            set { _cont = value; }
        }
        private int _uId = 0;
        [Property]
        public int uId
        {
            get { return _uId; }
            set { _uId = value; }
        }
        private string _userName = "";
        [Property]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            // Convert.ToInt32 turns the id into a number before it goes into the SQL text. A null
            // id becomes 0, and text that is not a number throws before any query runs.
            sql.AppendFormat("delete from CE_ErpDesignerBillLog where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
    }
}
