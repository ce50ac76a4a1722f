/*
 * Active Record mapping of the S_ZcItem table, where each row belongs to a user through UserID.
 * Saving and loading go through the inherited ComBase methods, and the only added operation is a
 * direct delete by id.
 */
using System;
using System.Text;
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate.Criterion;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("S_ZcItem")]
    public class SZcItem : ComBase<SZcItem>
    {

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }


        /// <summary>
        /// Defaults to 0, so a record saved without an owner stores UserID 0.
        /// </summary>
        private int _userID = 0;
        [Property]
        public int UserID
        {
            set { _userID = value; }
            get { return _userID; }
        }


        private string _name = "";
        [Property]
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }


        private string _code = "";
        [Property]
        public string Code
        {
            set { _code = value; }
            get { return _code; }
        }


        private string _model = "";
        [Property]
        public string Model
        {
            set { _model = value; }
            get { return _model; }
        }


        private string _dept = "";
        [Property]
        public string Dept
        {
            set { _dept = value; }
            get { return _dept; }
        }

        /// <summary>
        /// GetTime and LastTerm are nullable, so unset dates are stored as null rather than as a
        /// default date.
        /// </summary>
        [Property]
        public DateTime? GetTime { get; set; }

        [Property]
        public DateTime? LastTerm { get; set; }


        private int _state = 0;
        [Property]
        public int State
        {
            set { _state = value; }
            get { return _state; }
        }
        [Property]
        public DateTime? AddTime { get; set; }


        /// <summary>
        /// Held as a double, so amounts are subject to binary floating-point rounding.
        /// </summary>
        private double _amount = 0;
        [Property]
        public double Amount
        {
            set { _amount = value; }
            get { return _amount; }
        }


        #region ExtendMethod
        /// <summary>
        /// Deletes by id with a bound parameter through ExecuteScalar; the result is discarded, and
        /// a missing id deletes nothing.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from S_ZcItem where id=@id");
            DbConn.ExecuteScalar(System.Data.CommandType.Text, strSql.ToString(), new SqlParameter("@id", id));
        }


        #endregion

    }
}
