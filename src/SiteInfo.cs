/*
 * Maps site settings rows in SiteInfo and decides whether a client IP passes the IP white list.
 * isPassIp lets 192.168. and loopback addresses through at once. Any other address is reduced to
 * its first two parts as "a.b.*.*", and rows whose ip_white_list contains that text are then
 * checked for an exact entry. Update writes the white-list settings to row "1", and both update
 * paths clear the static _ipWhiteList cache shared by every instance.
 */
using System;
using System.Linq;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("SiteInfo")]
    public class SiteInfo : ComBase<SiteInfo>
    {
        private string _id = "";
        /// <summary>
        /// The field is static, so one cached array is shared by every instance and request. A null
        /// value means the list must be read again from the database.
        /// </summary>
        private static string[] _ipWhiteList;

        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _site_title = "";
        [Property]
        public string site_title
        {
            get { return _site_title; }
            set { _site_title = value; }
        }
        private string _web_domain = "";
        [Property]
        public string web_domain
        {
            get { return _web_domain; }
            set { _web_domain = value; }
        }
        private int _open_ip_white_list = 0;
        [Property]
        public int open_ip_white_list
        {
            get { return _open_ip_white_list; }
            set { _open_ip_white_list = value; }
        }
        private string _ip_white_list = "";
        [Property]
        public string ip_white_list
        {
            get { return _ip_white_list; }
            set { _ip_white_list = value; }
        }
        private string _remark = "";
        [Property]
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// Loads row "1" and rewrites its white-list settings, so site_title and web_domain are
        /// kept. Clearing the cache before saving makes the next read reload the list.
        /// </summary>
        public void Update(bool isOpenIpWiteList, string ipWiteList, string remark )
        {
            SiteInfo obj = GetSiteInfoById("1") ?? new SiteInfo();
            obj.id = "1";
            obj.open_ip_white_list = isOpenIpWiteList ? 1 : 0;
            obj.ip_white_list = ipWiteList;
            obj.remark = remark;
            _ipWhiteList = null;
            SiteInfo.Update(obj);
        }

        public SiteInfo[] GetSiteInfos()
        {

            return SiteInfo.FindAll(
                Restrictions.Eq("open_ip_white_list", 1)
                );
        }
        public SiteInfo GetSiteInfoById(string id)
        {
            return FindFirst(
               Restrictions.Eq("id", id)
               );
        }

        public override void Update()
        {
            // The cache is cleared only after the base update returns, so an update that throws
            // leaves the cached list in place.
            base.Update();
            _ipWhiteList = null;
        }

        private static string[]  getIpWhiteList()
        {
            // When an array is cached it is returned at once, so the database is read only while
            // the cache is null.
            if (_ipWhiteList != null)
            {
                return _ipWhiteList;
            }
            SiteInfo[] siteInfos = new SiteInfo().GetSiteInfos();

            for (int i = 0; i < siteInfos.Length; i++)
            {
                // Line breaks and spaces become commas before splitting, so "10.1.*.*\n10.2.*.*"
                // yields two entries.
                String whiteIps = siteInfos[i].ip_white_list.Replace("\r\n", ",").Replace("\n", ",").Replace(" ", ",");
                _ipWhiteList = whiteIps.Split(',');
            }
            return _ipWhiteList;
        }

        public static Boolean isPassIp(String ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                return false;
            }
            // These addresses pass without any database lookup.
            if (ip.StartsWith("192.168.", StringComparison.Ordinal) || "127.0.0.1" == ip  || "0:0:0:0:0:0:0:1" == ip)
            {
                return true;
            }
            //取前两个
            String[] ips= ip.Split('.');
            String qianyiduan = "";
            if (ips.Length >= 2)
            {
                qianyiduan = ips[0] + "." + ips[1] + ".*.*";
            }
            if (qianyiduan == "")
            {
                return false;
            }
            SiteInfo[] candidates = SiteInfo.FindAll(
                    Restrictions.Like("ip_white_list", qianyiduan, MatchMode.Anywhere)
                   );
            foreach (SiteInfo item in candidates)
            {
                // The LIKE search only narrows the candidates. The exact entry check then rejects
                // a row that merely contains the text, such as one listing "110.20.*.*" when the
                // pattern is "10.20.*.*".
                if (containsIpEntry(item.ip_white_list, qianyiduan))
                    return true;
            }
            return false;

        }

        private static bool containsIpEntry(string list, string entry)
        {
            if (string.IsNullOrEmpty(list))
            {
                return false;
            }
            // Commas, line breaks, spaces and tabs all separate entries, and empty pieces are
            // dropped. Each remaining entry must then equal the pattern exactly, with case and
            // every character compared ordinally.
            return list.Split(new[] { ',', '\r', '\n', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(e => string.Equals(e.Trim(), entry, StringComparison.Ordinal));
        }

        public static SiteInfo GetSiteInfoByIp(string ip)
        {
            // Unlike isPassIp, this is a plain substring match, so ip "10.1" also finds a row that
            // lists 10.10.*.*.
            return FindFirst(
                    Restrictions.Like("ip_white_list", ip ?? "", MatchMode.Anywhere)
                   );
        }
        public static void DelById(object id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Single quotes are doubled so the id stays inside the SQL string literal; for
            // example, a'b becomes 'a''b'.
            strSql.AppendFormat("delete from SiteInfo where id='{0}'", Convert.ToString(id).Replace("'", "''"));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
