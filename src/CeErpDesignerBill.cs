/*
 * Maps rows of CE_ErpDesignerBill through ActiveRecord and adds static helpers that work on bills
 * by their tid. Del flags bills as deleted, and GetByTid returns the first bill whose tid matches.
 * The two pricing methods both load the bill with GetByTid and look up a CeErpProductPrice row for
 * the product id. They compute realPrice as the design price times designNum plus a
 * per-modification price times modifyNum. They write that value back with a raw UPDATE keyed by
 * tid. updateDesignerBill chooses the price row by a sheet count derived from designSize, and
 * updateBill chooses it by a paper band parsed from a dash-separated text.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace BizCom
{
    /// <summary>
    /// CE_ErpDesignerBill
    /// </summary>	
    [ActiveRecord("CE_ErpDesignerBill")]
    public class CeErpDesignerBill : ComBase<CeErpDesignerBill>
    {
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID
        {
            get;
            set;
        }

        private string _tid = "";
        [Property]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        private string _oid = "";
        [Property]
        public string oid
        {
            get { return _oid; }
            set { _oid = value; }
        }
        private int _uid = 0;
        [Property]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private string _userName = "";
        [Property]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private int _designerType = 0;
        [Property]
        public int designerType
        {
            get { return _designerType; }
            set { _designerType = value; }
        }
        private string _designerTypeText = "";
        [Property]
        public string designerTypeText
        {
            get { return _designerTypeText; }
            set { _designerTypeText = value; }
        }
        private int _designNum = 0;
        [Property]
        public int designNum
        {
            get { return _designNum; }
            set { _designNum = value; }
        }
        private string _designSize = "";
        [Property]
        public string designSize
        {
            get { return _designSize; }
            set { _designSize = value; }
        }
        private int _modifyNum = 0;
        [Property]
        public int modifyNum
        {
            get { return _modifyNum; }
            set { _modifyNum = value; }
        }
        private string _modifySize = "";
        [Property]
        public string modifySize
        {
            get { return _modifySize; }
            set { _modifySize = value; }
        }
        private double _price = 0;
        [Property]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        private double _realPrice = 0;
        [Property]
        public double realPrice
        {
            get { return _realPrice; }
            set { _realPrice = value; }
        }

        private DateTime? _create_time;
        [Property]
        public DateTime? create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        private int _create_u_id = 0;
        [Property]
        public int create_u_id
        {
            get { return _create_u_id; }
            set { _create_u_id = value; }
        }

        private string _create_u_name = "";
        [Property]
        public string create_u_name
        {
            get { return _create_u_name; }
            set { _create_u_name = value; }
        }

        private DateTime? _update_time;
        [Property]
        public DateTime? update_time
        {
            get { return _update_time; }
            set { _update_time = value; }
        }

        private int _update_u_id = 0;
        [Property]
        public int update_u_id
        {
            get { return _update_u_id; }
            set { _update_u_id = value; }
        }

        private string _update_u_name = "";
        [Property]
        public string update_u_name
        {
            get { return _update_u_name; }
            set { _update_u_name = value; }
        }
        private int _isAudit = 0;
        [Property]
        public int isAudit
        {
            get { return _isAudit; }
            set { _isAudit = value; }
        }
        private int _isDel = 0;
        [Property]
        public int isDel
        {
            get { return _isDel; }
            set { _isDel = value; }
        }

        public static void Del(string tid)
        {
            StringBuilder sql = new StringBuilder();
            // Soft delete: every row with this tid gets isDel=1 and stays in the table. A null tid
            // becomes an empty string, and single quotes are doubled so the value stays inside the
            // SQL string literal.
            sql.AppendFormat("update CE_ErpDesignerBill set isDel=1 where tid='" + (tid ?? "").Replace("'", "''") + "'");

            ExecuteNonQuery(sql.ToString());
        }
        public static CeErpDesignerBill GetByTid(string eid)
        {
            // Matches on tid alone, so rows already flagged isDel=1 can be returned. Both pricing
            // methods below treat a null result as "no bill" and stop.
            CeErpDesignerBill model = CeErpDesignerBill.FindFirst(Expression.Sql(string.Format("tid='{0}'", (eid ?? "").Replace("'", "''"))));

            return model;
        }

        public static void updateDesignerBill(string tid, int pid)
        {
            // tid must not be null, because .Length is read before any check; an empty tid returns
            // without touching the database.
            if (tid.Length <= 0)
                return;
            double realPrice = 0, width = 0, height = 0, sheetNum = 0, designPrice = 0;
            // In this path each modification is priced at a fixed 1, whereas updateBill takes
            // modifyPrice from the price row.
            double modifyPrice = 1;
            CeErpDesignerBill model = GetByTid(tid);
            if (model == null)
                return;
            // Only bills whose realPrice is still 0 are priced here, so once a price is stored,
            // later calls leave it as it is.
            if (model.realPrice != 0)
                return;
            // designSize is expected as "<width>x<height>" with a lowercase x. Without an x,
            // sheetNum stays 0 and the price lookup is made with 0.
            if (model.designSize.IndexOf("x") >= 0)
            {
                width = System.Convert.ToDouble(model.designSize.Split('x')[0]);
                height = System.Convert.ToDouble(model.designSize.Split('x')[1]);
                // Counts how many 90 by 54 pieces are needed to cover the size in each
                // orientation, rounding partial pieces up, and keeps the smaller total. Example
                // for 180x108: 2×2 = 4 one way and 4×2 = 8 the other, so sheetNum = 4.
                double colsA = Math.Ceiling(width / 90);
                double rowsA = Math.Ceiling(height / 54);
                double colsB = Math.Ceiling(width / 54);
                double rowsB = Math.Ceiling(height / 90);
                sheetNum = Math.Min(colsA * rowsA, colsB * rowsB);
            }

            // The price row is chosen by product id and sheet count. When none matches, the bill
            // keeps realPrice 0 and can be priced by a later call.
            CeErpProductPrice mo = CeErpProductPrice.GetByPType(pid, sheetNum);
            if (mo == null)
                return;
            designPrice = mo.designPrice;
            // Example: a designPrice of 20 with designNum 2 and modifyNum 3 gives 20×2 + 1×3 = 43.
            realPrice = designPrice * model.designNum + modifyPrice * model.modifyNum;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("update CE_ErpDesignerBill set realPrice = " + realPrice.ToString() + " where tid = '" + tid.Replace("'", "''") + "'");

            // The UPDATE is keyed by tid, so every row sharing this tid receives the same
            // realPrice, not just the row read above.
            ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// Prices a bill from the band found in bz. Unlike updateDesignerBill, this method has no
        /// realPrice != 0 check, so it overwrites a price that is already stored.
        /// </summary>
        public static void updateBill(string tid, int pid, string bz)
        {
            if (tid.Length <= 0)
                return;
            // bz must not be null. Example of band parsing: "A-90x54mm-B-白卡纸" has "mm" in segment
            // 1 and 白卡纸 in segment 3, so the band is 白卡纸.
            string[] segments = bz.Split('-');
            
            string band = "";
            for (int i = 0; i < segments.Length; i++)
            {
                // Only a segment that contains "mm" after its first character is checked, and the
                // band is read from two segments further on (牛皮纸 when there is none). When
                // several segments match, the last one decides the band.
                if (segments[i].IndexOf("mm") > 0)
                {
                    if (i + 2 < segments.Length && segments[i + 2].IndexOf("白卡纸") >= 0)
                    {
                        band = "白卡纸";
                    }
                    else
                    {
                        band = "牛皮纸";
                    }
                }
            }
            double realPrice = 0, designPrice = 0, modifyPrice = 0;

            CeErpDesignerBill model = GetByTid(tid);
            if (model == null)
                return;
            // When no segment contains "mm", band stays as initialised and is passed to the lookup
            // unchanged. A null result leaves the bill unpriced.
            CeErpProductPrice mo = CeErpProductPrice.GetByPType(pid, band);
            if (mo == null)
                return;
            designPrice = mo.designPrice;
            // Unlike updateDesignerBill, the modification price here comes from the same price row
            // as the design price.
            modifyPrice = mo.modifyPrice;

            // Example: designPrice 15, modifyPrice 5, designNum 1 and modifyNum 2 give 15 + 10 =
            // 25.
            realPrice = designPrice * model.designNum + modifyPrice * model.modifyNum;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("update CE_ErpDesignerBill set realPrice = " + realPrice.ToString() + " where tid = '" + tid.Replace("'", "''") + "'");

            ExecuteNonQuery(sb.ToString());
        }


    }
}
