/*
 * Maps CE_ErpMailInfo rows, each with a name, a code and a cpCode, an addTime stamp and an isAuth
 * integer flag that defaults to 0 for new records. Del hard-deletes a row by its numeric id after
 * converting it to an integer.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpMailInfo
    /// </summary>	
    [ActiveRecord("CE_ErpMailInfo")]
    public class CeErpMailInfo : ComBase<CeErpMailInfo>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        private string _name = "";
        [Property]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _code = "";
        [Property]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string _cpCode = "";
        [Property]
        public string cpCode
        {
            get { return _cpCode; }
            set { _cpCode = value; }
        }
        private DateTime? _addTime;
        [Property]
        public DateTime? addTime
        {
            get { return _addTime; }
            set { _addTime = value; }
        }

        private int _isAuth = 0;
        [Property]
        public int isAuth
        {
            get { return _isAuth; }
            set { _isAuth = value; }
        }

        public static void Del(object id)
        {
            StringBuilder sql = new StringBuilder();
            // A null id becomes 0 through Convert.ToInt32, while non-numeric text throws before
            // the delete runs.
            sql.AppendFormat("delete from CE_ErpMailInfo where id=" + Convert.ToInt32(id));

            ExecuteNonQuery(sql.ToString());
        }
    }
}
