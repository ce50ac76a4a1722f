/*
 * Maps CE_ErpMethod rows, which hold a text body in con and an addTime stamp under a lowercase id
 * key; Del hard-deletes one row by that id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpMethod
    /// </summary>	
    [ActiveRecord("CE_ErpMethod")]
    public class CeErpMethod : ComBase<CeErpMethod>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int id
        {
            get;
            set;
        }

        private string _con = "";
        [Property]
        public string con
        {
            get { return _con; }
            set { _con = value; }
        }

        private DateTime? _addTime;
        [Property]
        public DateTime? addTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }

        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            // The id is converted with Convert.ToInt32 first, so only a number is written into the
            // SQL text.
            sql.AppendFormat("delete from CE_ErpMethod where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
    }
}
