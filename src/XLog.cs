/*
 * Active Record mapping of the X_Log table, with two helpers that write a log row for a user and a
 * message. Both helpers create the row immediately and swallow every exception, so logging never
 * interrupts the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Data.SqlClient;

using Castle.ActiveRecord;
using NHibernate.Criterion;
using SQLData;
using System.Runtime.Caching;

namespace BizCom
{
    [ActiveRecord("X_Log")]
    public class XLog : ComBase<XLog>
    {

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }


        private int _userID = 0;
        [Property]
        public int UserID
        {
            set { _userID = value; }
            get { return _userID; }
        }


        /// <summary>
        /// SaveLog never sets Url or IpAddress, so rows it writes keep both empty.
        /// </summary>
        private string _url = "";
        [Property]
        public string Url
        {
            set { _url = value; }
            get { return _url; }
        }


        private string _ipAddress = "";
        [Property]
        public string IpAddress
        {
            set { _ipAddress = value; }
            get { return _ipAddress; }
        }


        private string _msg = "";
        [Property]
        public string Msg
        {
            set { _msg = value; }
            get { return _msg; }
        }

        [Property]
        public DateTime? AddTime { get; set; }


        #region ExtendMethod
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from X_Log where id=@id");
            DbConn.ExecuteScalar(System.Data.CommandType.Text, strSql.ToString(), new SqlParameter("@id", id));
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        public static void SaveLog(int userID, string message)
        {
            // Any failure, including a database error during Create, is caught and dropped, so a
            // lost log entry leaves no trace.
            try
            {
                XLog log = new XLog();
                log.UserID = userID;
                log.Msg = message;
                // DateTime.Now records local server time.
                log.AddTime = DateTime.Now;
                log.Create();
            }
            catch
            {
            }
        }
        public static void SaveLog(int userID, string message, Exception ex1)
        {
            try
            {
                XLog log = new XLog();
                log.UserID = userID;
                // The message and the exception text are joined with "|||", giving for example
                // "save failed|||Timeout"; a null ex1 throws here inside the try, so nothing is
                // saved.
                log.Msg = message + "|||" + ex1.Message;
                log.AddTime = DateTime.Now;
                log.Create();
            }
            catch 
            {
            }
        }

        #endregion

    }
}
