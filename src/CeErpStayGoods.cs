/*
 * Records an application about unsold goods for one trade (t_id) and product in CE_ErpStayGoods
 * via Castle ActiveRecord, with applicant, reviewer, review level, status and rejection text. Its
 * key is stay_id rather than ID, so both the raw SQL delete and the key lookup name that column.
 * The two lookups use NHibernate equality criteria and return the first matching record.
 */
using System;
using System.Text;
using NHibernate;
using Castle.ActiveRecord;
using NHibernate.Criterion;
namespace BizCom
{
    [ActiveRecord("CE_ErpStayGoods")]
    public class CeErpStayGoods : ComBase<CeErpStayGoods>
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int stay_id { get; set; }

        string _t_id = "";
        /// <summary>
        /// 交易ID
        /// </summary>
        [Property()]
        public string t_id
        {
            get { return _t_id; }
            set { _t_id = value; }
        }

        /// <summary>
        /// Status is a string even though its codes are numeric, so comparisons must use "0" to
        /// "4". The empty default matches none of them, unlike the int audit_type.
        /// </summary>
        string _status = "";
        /// <summary>
        /// 状态(0=初始化，1=待审核，2=审核通过，3=审核不通过，4=自动审核通过)
        /// </summary>
        [Property()]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        string _stay_type = "";
        /// <summary>
        /// 滞销类型
        /// </summary>
        [Property()]
        public string stay_type
        {
            get { return _stay_type; }
            set { _stay_type = value; }
        }
        string _shop_name = "";
        /// <summary>
        /// 客户名称
        /// </summary>
        [Property()]
        public string shop_name
        {
            get { return _shop_name; }
            set { _shop_name = value; }
        }
        string _wangwang = "";
        /// <summary>
        /// 旺旺
        /// </summary>
        [Property()]
        public string wangwang
        {
            get { return _wangwang; }
            set { _wangwang = value; }
        }
        /// <summary>
        /// The property keeps the spelling creata_time, which is the column name ActiveRecord maps.
        /// </summary>
        DateTime? _creata_time = null;
        /// <summary>
        /// 申请时间
        /// </summary>
        [Property()]
        public DateTime? creata_time
        {
            get { return _creata_time; }
            set { _creata_time = value; }
        }
        /// <summary>
        /// The applicant is stored twice, as create_u_name and create_u_id, and nothing here keeps
        /// the two in step; the same holds for the reviewer pair.
        /// </summary>
        string _create_u_name = "";
        /// <summary>
        /// 申请人
        /// </summary>
        [Property()]
        public string create_u_name
        {
            get { return _create_u_name; }
            set { _create_u_name = value; }
        }
        /// <summary>
        /// An int count of review levels, which the class only stores and never compares against
        /// any progress.
        /// </summary>
        int _audit_type = 0;
        /// <summary>
        /// 审核级别(N=通过需要的级审核)
        /// </summary>
        [Property()]
        public int audit_type
        {
            get { return _audit_type; }
            set { _audit_type = value; }
        }
        int _create_u_id = 0;
        /// <summary>
        /// 申请人
        /// </summary>
        [Property()]
        public int create_u_id
        {
            get { return _create_u_id; }
            set { _create_u_id = value; }
        }
        int _audit_u_id = 0;
        /// <summary>
        /// 审核人
        /// </summary>
        [Property()]
        public int audit_u_id
        {
            get { return _audit_u_id; }
            set { _audit_u_id = value; }
        }
        string _audit_u_name = "";
        /// <summary>
        /// 审核人姓名
        /// </summary>
        [Property()]
        public string audit_u_name
        {
            get { return _audit_u_name; }
            set { _audit_u_name = value; }
        }
        DateTime? _audit_time = null;
        /// <summary>
        /// 审核时间
        /// </summary>
        [Property()]
        public DateTime? audit_time
        {
            get { return _audit_time; }
            set { _audit_time = value; }
        }
        string _audit_text = "";
        /// <summary>
        /// 驳回理由
        /// </summary>
        [Property()]
        public string audit_text
        {
            get { return _audit_text; }
            set { _audit_text = value; }
        }

        int _product_id = 0;
        /// <summary>
        /// 商品编号
        /// </summary>
        [Property()]
        public int product_id
        {
            get { return _product_id; }
            set { _product_id = value; }
        }
        /// <summary>
        /// 根据交易单号获取实体
        /// </summary>
        /// <param name="t_id"></param>
        /// <returns></returns>
        public static CeErpStayGoods GetByTid(string t_id)
        {
            // Several rows may share a t_id, and only the first match is returned.
            return FindFirst(Restrictions.Eq("t_id", t_id));
        }
        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Filters on stay_id, the key column. Null becomes 0, and non-numeric input throws
            // FormatException.
            strSql.AppendFormat("delete from CE_ErpStayGoods where stay_id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
        /// <summary>
        /// 根据滞销ID获取实体
        /// </summary>
        /// <param name="eid"></param>
        /// <returns></returns>
        public static CeErpStayGoods GetStayId(int eid)
        {
            // Equality on the primary key property, so at most one row matches; the int parameter
            // needs no conversion.
            return FindFirst(Restrictions.Eq("stay_id", eid));
        }
    }
}
