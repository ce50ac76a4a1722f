/*
 * Maps price rows in CE_ErpProductPrice and adds a raw-SQL delete plus two internal lookups by
 * pType. One lookup matches pType together with an exact ws value. The other matches pType
 * together with a fragment of pMaterial. Both return the first matching row through FindFirst, or
 * null when no row matches.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;
namespace BizCom
{
    [ActiveRecord("CE_ErpProductPrice")]
    public class CeErpProductPrice: ComBase<CeErpProductPrice>
    {
        private int _pClass=0;
        private string _pClassText="";
        private int _pType=0;
        private string _pTypeText="";
        private double _ws=0;
        private string _pMaterial="";
        private double _modifyPrice=0;
        private double _designPrice=0;

        #region
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property]
        public int pClass
        {
            get { return _pClass; }
            set { _pClass = value; }
        }
        [Property]
        public String pClassText
        {
            get { return _pClassText; }
            set { _pClassText = value; }
        }
        [Property]
        public int pType
        {
            get { return _pType; }
            set { _pType = value; }
        }
        [Property]
        public String pTypeText
        {
            get { return _pTypeText; }
            set { _pTypeText = value; }
        }
        [Property]
        public double ws
        {
            get { return _ws; }
            set { _ws = value; }
        }
        [Property]
        public string pMaterial
        {
            get { return _pMaterial; }
            set { _pMaterial = value; }
        }
        [Property]
        public double modifyPrice
        {
            get { return _modifyPrice; }
            set { _modifyPrice = value; }
        }
        [Property]
        public double designPrice
        {
            get { return _designPrice; }
            set { _designPrice = value; }
        }
        #endregion
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">记录编号</param>
        public static void Del(object id)
        {
            long key;
            // Parsing to long first means only a whole number reaches the SQL text: an id of 12
            // produces "delete from CE_ErpProductPrice where id=12", while a null id or "abc"
            // returns without running any query.
            if (id == null || !long.TryParse(id.ToString(), out key))
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("delete from CE_ErpProductPrice where id={0}", key);
            ExecuteNonQuery(strSql.ToString());
        }
        internal static CeErpProductPrice GetByPType(int pid, double ws)
        {
            // Both numbers are written straight into a raw SQL condition, so pid 3 and ws 1.5 give
            // "pType=3 and ws = 1.5". The stored ws must equal the given double for the row to
            // match.
            return FindFirst(
                Expression.Sql(string.Format("pType={0} and ws = {1}", pid,ws))
                );
        }
        internal static CeErpProductPrice GetByPType(int pid, string bz)
        {
            // MatchMode.Anywhere wraps bz in wildcards, so "PVC" matches any pMaterial that
            // contains PVC at any position. A null bz becomes empty text, which matches every
            // non-null pMaterial and leaves pType as the deciding condition.
            return FindFirst(
                       Restrictions.And(Restrictions.Eq("pType", pid), Restrictions.Like("pMaterial", bz ?? "", MatchMode.Anywhere))
                       );
        }
    }
}
