/*
 * Plain carrier object with only auto-properties and no logic; it holds session values such as
 * openid, session_key and session_id next to user, site and corp identifiers, and nothing here
 * fills or checks them.
 */
namespace BizCom
{
    public  class UserObj
    {
        public string openid { get; set; }
        public string session_key { get; set; }
        public string session_id { get; set; }

        public int userid { get; set; }
        public string username { get; set; }
        public string realname { get; set; }
        public string cname { get; set; }
        public int expertid { get; set; }

        public int siteid { get; set; }

        public int cid { get; set; }

        public string enname { get; set; }

        public string corpids { get; set; }
        public int corpid { get; set; }


        public int utype { get; set; }

        public string pcode { get; set; } //角色编码

        public string user_key { get; set; }

        public bool isleader { get; set; } //是否是部门领导
    }
}
