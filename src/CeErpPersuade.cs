/*
 * Stores one review record per after-sale case in CE_ErpPersuade via Castle ActiveRecord, keyed to
 * the case by the string ctid. A record carries the refund reason, notes and image, the applying
 * and reviewing user IDs, and a pstate review status. Lookups go through an NHibernate equality
 * criterion on ctid, and deletion runs a raw SQL statement on the numeric id.
 */
using System;
using System.Text;
using NHibernate;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    [ActiveRecord("CE_ErpPersuade")]
    public class CeErpPersuade : ComBase<CeErpPersuade>
    {
        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        string _ctid = "";
        /// <summary>
        /// 售后ID CE_ErpTradeAfterSale
        /// </summary>
        [Property()]
        public string ctid
        {
            get { return _ctid; }
            set { _ctid = value; }
        }
        string _rtype = "";
        /// <summary>
        /// 退款原因
        /// </summary>
        [Property()]
        public string rtype
        {
            get { return _rtype; }
            set { _rtype = value; }
        }

        /// <summary>
        /// The timestamps start as null and stay null until something assigns them, so a null here
        /// means "not set" rather than any real date.
        /// </summary>
        DateTime? _created = null;
        /// <summary>
        /// 创建时间
        /// </summary>
        [Property()]
        public DateTime? created
        {
            get { return _created; }
            set { _created = value; }
        }
        string _con = "";
        /// <summary>
        /// 说明
        /// </summary>
        [Property()]
        public string con
        {
            get { return _con; }
            set { _con = value; }
        }

        int _verifyuserid = 0;
        /// <summary>
        /// 审核人编号
        /// </summary>
        [Property()]
        public int verifyuserid
        {
            get { return _verifyuserid; }
            set { _verifyuserid = value; }
        }
        int _applyuserid = 0;
        /// <summary>
        /// 操作员
        /// </summary>
        [Property()]
        public int applyuserid
        {
            get { return _applyuserid; }
            set { _applyuserid = value; }
        }
        /// <summary>
        /// Kept as a plain int; the values 0 to 3 in the summary are neither checked nor enforced
        /// by this class.
        /// </summary>
        int _pstate = 0;
        /// <summary>
        /// 状态(0=初始化，1=待审核，2=审核通过，3=审核不通过)
        /// </summary>
        [Property()]
        public int pstate
        {
            get { return _pstate; }
            set { _pstate = value; }
        }
        DateTime? _verifytime = null;
        /// <summary>
        /// 审核时间
        /// </summary>
        [Property()]
        public DateTime? verifytime
        {
            get { return _verifytime; }
            set { _verifytime = value; }
        }
        string _backreason = "";
        /// <summary>
        /// 驳回理由
        /// </summary>
        [Property()]
        public string backreason
        {
            get { return _backreason; }
            set { _backreason = value; }
        }
        string _img = "";
        /// <summary>
        /// 图片
        /// </summary>
        [Property()]
        public string img
        {
            get { return _img; }
            set { _img = value; }
        }

        /// <summary>
        /// 根据售后ID获取实体
        /// </summary>
        /// <param name="ctid"></param>
        /// <returns></returns>
        public static CeErpPersuade GetByCtid(string ctid)
        {
            // Restrictions.Eq compares the mapped ctid property with the argument as a string, so
            // "0123" and "123" are different cases. When several rows share a ctid, only the first
            // match is returned.
            return FindFirst(Restrictions.Eq("ctid", ctid));
        }

        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // The id is converted to Int64 before being concatenated, so null deletes id 0 and
            // non-numeric text throws FormatException before any SQL runs; the format string has
            // no placeholders.
            strSql.AppendFormat("delete from CE_ErpPersuade where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
