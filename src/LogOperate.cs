/*
 * Declares a LogOperate record type with an assigned string id and columns for time, IP, page,
 * user id and user name. Its Save helper does not build such a record. Instead it writes one info
 * line through the log4net logger named LogOperate.
 */
using System;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("LogOperate")]
    public class LogOperate : ComBase<LogOperate>
    {
        /// <summary>
        /// The logger is static, so one logger instance serves every call to Save.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger("LogOperate");

        private string _id = "";
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [Property]
        public DateTime? create_time { get; set; }

        private string _operate_ip = "";
        [Property]
        public string operate_ip
        {
            get { return _operate_ip; }
            set { _operate_ip = value; }
        }
        private string _operate_page = "";
        [Property]
        public string operate_page
        {
            get { return _operate_page; }
            set { _operate_page = value; }
        }

        private int _create_uid = 0;

        [Property]
        public int create_uid
        {
            get { return _create_uid; }
            set { _create_uid = value; }
        }

        private string _user_name = "";

        [Property]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }


        public static void Save(int uId,string userName,string ip, string pagePath)
        {
            logger.Info("uId:" + uId + " userName:" + userName + " ip:" + ip+ " pagePath:" + pagePath); 
        }

    }
}
