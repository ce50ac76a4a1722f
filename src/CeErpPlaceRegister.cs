/*
 * Holds one registration against a purchase (Did) and a customer order (tid) in
 * CE_ErpPlaceRegister, mapped with Castle ActiveRecord. It records registration, expected and
 * actual delivery times, delivered, received and remaining quantities, a late flag, a
 * batch-completion tag and free-text fields. Besides the mapped properties, the class adds only
 * Del, a raw SQL delete by id.
 */
using System;
using System.Text;
using NHibernate;
using Castle.ActiveRecord;

namespace BizCom
{
    [ActiveRecord("CE_ErpPlaceRegister")]
    public class CeErpPlaceRegister : ComBase<CeErpPlaceRegister>
    {
        /// <summary>
        /// 主键自增
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        /// <summary>
        /// The mapped column follows the property name PlactTime, not the field name _placTime,
        /// since ActiveRecord takes column names from properties by default.
        /// </summary>
        DateTime? _placTime = null;
        /// <summary>
        /// 登记时间
        /// </summary>
        [Property()]
        public DateTime? PlactTime
        {
            get { return _placTime; }
            set { _placTime = value; }
        }

        DateTime? _deliveryTime = null;
        /// <summary>
        /// 出库时间
        /// </summary>
        [Property()]
        public DateTime? DeliveryTime
        {
            get { return _deliveryTime; }
            set { _deliveryTime = value; }
        }
        /// <summary>
        /// DeliveryCount, ReceiveCount and Surplus are independent columns. This class never
        /// derives Surplus from the other two, so whoever updates one must keep the others
        /// consistent.
        /// </summary>
        int _deliveryCount = 0;
        /// <summary>
        /// 出库量
        /// </summary>
        [Property()]
        public int DeliveryCount
        {
            get { return _deliveryCount; }
            set { _deliveryCount = value; }
        }
        int _receiveCount = 0;
        /// <summary>
        /// 入库量
        /// </summary>
        [Property()]
        public int ReceiveCount
        {
            get { return _receiveCount; }
            set { _receiveCount = value; }
        }
        string _outSid = "";
        /// <summary>
        /// 出库单号
        /// </summary>
        [Property()]
        public string OutSid
        {
            get { return _outSid; }
            set { _outSid = value; }
        }
        string _fileName = "";
        /// <summary>
        /// 文件名称
        /// </summary>
        [Property()]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        string _memo = "";
        /// <summary>
        /// 备注
        /// </summary>
        [Property()]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }
        string _img = "";
        /// <summary>
        /// 图片
        /// </summary>
        [Property()]
        public string Img
        {
            get { return _img; }
            set { _img = value; }
        }
        int _addUserId = 0;
        /// <summary>
        /// 发布人
        /// </summary>
        [Property()]
        public int AddUserId
        {
            get { return _addUserId; }
            set { _addUserId = value; }
        }

        DateTime? _createTime = null;
        /// <summary>
        /// 创建时间
        /// </summary>
        [Property()]
        public DateTime? CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        DateTime? _preOutTime = null;
        /// <summary>
        /// 预计出库时间
        /// </summary>
        [Property()]
        public DateTime? PreOutTime
        {
            get { return _preOutTime; }
            set { _preOutTime = value; }
        }

        int _supplier = 0;
        /// <summary>
        /// 供货商
        /// </summary>
        [Property()]
        public int Supplier
        {
            get { return _supplier; }
            set { _supplier = value; }
        }

        string _did = "";
        /// <summary>
        /// 采购DID
        /// </summary>
        [Property()]
        public string Did
        {
            get { return _did; }
            set { _did = value; }
        }
        /// <summary>
        /// Stored as an int flag, 0 or 1 per its summary; nothing here computes it from PreOutTime
        /// and DeliveryTime.
        /// </summary>
        int _outLate = 0;
        /// <summary>
        /// 是否超时出库0未超时 1超时
        /// </summary>
        [Property()]
        public int OutLate
        {
            get { return _outLate; }
            set { _outLate = value; }
        }
        int _surplus = 0;
        /// <summary>
        /// 未出库量
        /// </summary>
        [Property()]
        public int Surplus
        {
            get { return _surplus; }
            set { _surplus = value; }
        }
        string _tid = "";
        /// <summary>
        /// 客户订单号
        /// </summary>
        [Property()]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        /// <summary>
        /// Held as a string, so the codes must be compared as "0", "1" and "2"; the initial empty
        /// string matches none of them.
        /// </summary>
        string _splitTag = "";
        /// <summary>
        /// 分批出库标记
        /// 0 ＝ 未出库完成      1 ＝ 已出库完成       2 ＝ 强制出库确认完成
        /// </summary>
        [Property()]
        public string splitTag
        {
            get { return _splitTag; }
            set { _splitTag = value; }
        }
        /// <summary>
        /// A free-form string with no fixed set of values in this class.
        /// </summary>
        string _curState = "";
        /// <summary>
        /// 当前状态
        /// </summary>
        [Property()]
        public string CurState
        {
            get { return _curState; }
            set { _curState = value; }
        }
        /// <summary>
        /// 根据编号删除数据
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // The id is converted to Int64 and concatenated, so null removes the row with id 0 and
            // non-numeric text throws FormatException before the statement runs.
            strSql.AppendFormat("delete from CE_ErpPlaceRegister where id=" + Convert.ToInt64(id));
            ExecuteNonQuery(strSql.ToString());
        }
    }
}
