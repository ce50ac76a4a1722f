/*
 * Maps withdrawal rows in CE_Withdraw. The key is a tid string that the caller assigns, not the
 * database. Records are looked up by tid alone or by tid together with status. They are deleted
 * with a parameterized statement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("CE_Withdraw")]
    public class CeWithdraw : ComBase<CeWithdraw>
    {
        #region members
        
        /// <summary>
        /// Both ints start at zero and providerid at empty text, so unset columns save those
        /// values.
        /// </summary>
        private int _userid=0,_status = 0;
        private string _providerid="";
        #endregion

        #region properties
        /// <summary>
        /// Assigned means the tid must be set before the record is first saved, because the
        /// database does not generate it.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string tid { get; set; }

        [Property]
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        [Property]
        public string providerid
        {
            get
            {
                return _providerid;
            }
            set
            {
                _providerid = value;
            }
        }
        [Property]
        public DateTime? creationtime { get; set; }
        [Property]
        public DateTime? acknowledgingtime { get; set; }

        [Property]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        #endregion

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">记录的tid</param>
        public static void Del(object id)
        {
            if (id == null)
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("delete from CE_Withdraw where tid=@tid");
            // The id is passed as the @tid parameter rather than pasted into the SQL, so any text,
            // quotes included, is compared as a plain value. Only a null id is turned away.
            DbConn.ExecuteScalar(System.Data.CommandType.Text, strSql.ToString(), new System.Data.SqlClient.SqlParameter("@tid", id.ToString()));
        }
        public static CeWithdraw GetByTid(string tid)
        {
            return FindFirst(
                Restrictions.Eq("tid", tid)
                );
        }
        public static CeWithdraw GetByTidAndStatus(string tid, int status)
        {
            // AllEq compares each entry as an equality; each value has its property's type.
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("tid", tid);
            param.Add("status", status);
            // The row comes back only when tid and status both match. For example, tid "T1" with
            // status 1 finds no row when that row's status is 0.
            return FindFirst(
                Restrictions.AllEq(param)
                );
        }
    }
}
