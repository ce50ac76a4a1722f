/*
 * Maps Ce_ErpDesignInfo rows that link a tarId, a shopId and a designId with a type and an orders
 * value, and finds the type-1 row for a given tarId, shopId and designId.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;


namespace BizCom
{
    [ActiveRecord("Ce_ErpDesignInfo")]
    public class CeErpDesignInfo : ComBase<CeErpDesignInfo>
    {

        [PrimaryKey()]
        public int ID { get; set; }

        private int _type = 0;
        [Property]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _tarId=0;
        [Property]
        public int tarId
        {
            get { return _tarId; }
            set { _tarId = value; }
        }

        private int _shopId = 0;
        [Property]
        public int shopId
        {
            get { return _shopId; }
            set { _shopId = value; }
        }

        private int _designId = 0;
        [Property]
        public int designId
        {
            get { return _designId; }
            set { _designId = value; }
        }

        private int _orders = 0;
        [Property]
        public int orders
        {
            get { return _orders; }
            set { _orders = value; }
        }

        public static CeErpDesignInfo GetByShopDesign(int tarId, int shopId, int designId)
        {
            // Only rows with type 1 are searched, and the integers go straight into the SQL
            // fragment; for example, (3, 7, 12) gives type = 1 and tarId = 3 and shopId=7 and
            // designId=12, and the first match is returned.
            return CeErpDesignInfo.FindFirst(Expression.Sql(string.Format("(type = 1 and tarId = {0} and shopId={1} and designId={2})", tarId, shopId, designId)));
        }

    }
}
