/*
 * Maps login attempts in Log_Login. Its Save helper turns one attempt into a new row and persists
 * it at once.
 */
using System;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("Log_Login")]
    public class Log_Login : ComBase<Log_Login>
    {
        private string _id = "";
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _user_name = "";
        [Property]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }
        private string _login_ip = "";
        [Property]
        public string login_ip
        {
            get { return _login_ip; }
            set { _login_ip = value; }
        }
        private int _is_success = 0;
        
        [Property]
        public int is_success
        {
            get { return _is_success; }
            set { _is_success = value; }
        }

        private string _err_msg = "";
        [Property]
        public string err_msg
        {
            get { return _err_msg; }
            set { _err_msg = value; }
        }

        [Property]
        public DateTime? login_time { get; set; }


        public static void Save(string userName, string ip, bool isSucess, String msg)
        {
            Log_Login obj = new Log_Login();
            obj.user_name = userName;
            obj.login_ip = ip;
            // The outcome is stored as an int, 1 for success and 0 for failure.
            obj.is_success = isSucess ? 1 : 0;
            obj.err_msg = msg;
            // The key is assigned, not generated, so each row gets a fresh GUID string before it
            // is saved.
            obj.id = Guid.NewGuid().ToString();
            // DateTime.Now records the server's local time, not UTC.
            obj.login_time = DateTime.Now;
            // Passes the filled record to the inherited Save; the four-argument signature keeps
            // this helper apart from it.
            Log_Login.Save(obj);

        }

    }
}
