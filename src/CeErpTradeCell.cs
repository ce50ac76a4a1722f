/*
 * Maps one row of the CE_ErpTradeCell table to an ActiveRecord entity. The row is keyed by an
 * application-assigned ctid and linked read-only to its parent CeErpTrade through the tid column.
 * Static helpers find a single row by tid, by ctid (with or without a "C1_" prefix), by OrderSn or
 * by ID, and delete rows by id or ctid with raw SQL. UpdateRelationOrder writes a ctid into
 * S_BuChaJia when some row names that order as its ptid. The finders and SQL execution use
 * FindFirst and ExecuteNonQuery reached through ComBase, and Clone returns a shallow copy.
 */
using System;

using Castle.ActiveRecord;
using Castle.ActiveRecord.Queries;
using NHibernate;
using NHibernate.Criterion;

using System.Text;

namespace BizCom
{
	[ActiveRecord("CE_ErpTradeCell")]
	public class CeErpTradeCell : ComBase<CeErpTradeCell>, ICloneable
	{
		/// <summary>
		/// Backing field for Trade; it is public, so code can set the association directly and skip
		/// the property.
		/// </summary>
		public CeErpTrade _trade =  null;
	
		/// <summary>
		/// The string fields start as empty strings, so a new instance does not carry null in them.
		/// Values loaded from the database can still be null.
		/// </summary>
		private string _tid = "";
		private string _seller_memo = "";
		private int _designUserId = 0;
		private int _orderState = 0;
		private int _customerUserId = 0;
		private bool _isUrgency = false;
		private int _isRefund = 0;
		private int _isReturn = 0;
		private int _isNeedBill = 0;
		private int _supplierId = 0;
		private string _deliveryAddress = "";
		private int _callTimes = 0;
		private int _noteTimes = 0;
		private double _overtimeUserId = 0;
		private int _unusualTag = 0;
		private string _unusualCon = "";
		private string _returnReason = "";
		private int _memoOpt = 0;
		private int _afterSaleUserId = 0;
		private string _afterSaleReason = "";
		private int _placeUserId = 0;
		private int _afterSaleState = 0;
		private string _afterSaleMethod = "";
		private string _afterSaleMemo = "";
		private string _afterSaleResponsible = "";
		private double _deductFee = 0;
		private double _refundFee = 0;
		private int _isHaveNewOrder = 0;
		private string _responsibleUserId = "";
		private string _ptid = "";
		private int _isPreDelivery = 0;
		private int _isSample = 0;
		private int _productId = 0;
		private string _designSelfMemo = "";
		private double _designPrice = 0;
		private string _material = "";
		private string _craft = "";
		private string _productSize = "";
		private string _productCount = "";
		private bool _IsAutoDispatch = false;
		private bool _isVerifyToSupplier = false;
		private string _customerMemo = "";
		private double _payment = 0;
		private string _outSid = "";
		private double _afterSalePayment = 0;
		private int _shopId = 0;
		private string _splitTag = "";
		private int _isAfterSaleOrder = 0;
		private int _isDianziOrder = 0;
		private string _lastBillCpCode = "";
		private string _lastBillWaybillCode = "";
		private int _isSF = 0;
		private int _isXianHuo = 0;
		private string _otherMemo = "";
		private string _afterSaleBackReason = "";
		private string _checkMemo = "";
		private int _isOldCustomer = 0;
		private int _isSupplierRefund = 0;
		private int _isReadTag = 0;
		private string _afterSaleMemoType = "";
		private int _isOffLineOrder = 0;
		private string _payProofImg = "";
		private int _wechatTag = 0;
		private string _makeSupplier = "";
		private string _afterSaleSupplierImg = "";
		private int _afterSaleResSupId = 0;
		private int _afterSaleSupplierState = 0;
		private string _afterSaleSupplierMemo = "";
		private int _isOldCustomerMore = 0;
		private int _isGift = 0;
		private int _isSendGift = 0;
		private int _parentProfessionId = 0;
		private int _professionId = 0;
		private int _isAddWechat = 0;
		private string _supRefundType = "";
		private int _isArbitrate = 0;//是否将订单申请仲裁
		private string _fileMd5 = "";
		private int _returnUserType = 0;//退货安排0：快递  1：业务员 2：美工
        private int _dispatchSort = 0; //调仓排序
        private string _orderSn = "";  //延保编码
		private string _ParentSplitNo = ""; //父拆分单号

        /// <summary>
        /// Never inserted or updated by NHibernate, so its value comes from the database when a row
        /// is loaded. It is not the primary key (ctid is), but Get(int) looks rows up by it.
        /// </summary>
        [Property(Insert = false, Update = false, Unique = true)]
        public int ID { get; set; }

        /// <summary>
        /// Assigned means NHibernate generates nothing: ctid must be set before the entity is
        /// saved, and it is the key that updates and deletes go through.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]//面单号
        public string ctid { get; set; }

        /// <summary>
        /// Both this association and the tid property map the same tid column. Insert=false and
        /// Update=false keep the association from writing that column a second time. Cascade None
        /// means saving a cell never saves the trade. NotFoundBehaviour.Ignore leaves Trade null
        /// when no CeErpTrade matches tid, instead of throwing.
        /// </summary>
        [BelongsTo("tid", Cascade = CascadeEnum.None, NotFoundBehaviour = NotFoundBehaviour.Ignore, Update = false, Insert = false)]//淘宝订单号
        public CeErpTrade Trade
        {
            get{ 
					return _trade; 
				}
			set{ 
					// Assigning Trade does not change _tid, and the association is not written, so
					// a different parent is persisted only by setting tid.
					_trade = value; 
				}
        }

        /// <summary>
        /// 淘宝订单号
        /// </summary>
        [Property]
        public string tid 
		{
			// This is the writable mapping of the tid column; changing it does not update an
			// already loaded _trade in memory.
			get{ return _tid; }
			set{ _tid = value; }
		}
		[Property]
		public string seller_memo 
		{
			get{ return _seller_memo; }
			set{ _seller_memo = value; }
		}
        [Property]//美工
        public int DesignUserId 
		{
			get{ return _designUserId; }
			set{ _designUserId = value; }
		}
        [Property]//订单状态
        public int OrderState 
		{
			get{ return _orderState; }
			set{ _orderState = value; }
		}

        [Property]//客服
        public int CustomerUserId 
		{
			get{ return _customerUserId; }
			set{ _customerUserId = value; }
		}
        [Property]//紧急
        public bool IsUrgency 
		{
			get{ return _isUrgency; }
			set{ _isUrgency = value; }
		}
        [Property]//是否退款
        public int IsRefund 
		{
			get{ return _isRefund; }
			set{ _isRefund = value; }
		}
        [Property]// 是否退货
        public int IsReturn 
		{
			get{ return _isReturn; }
			set{ _isReturn = value; }
		}
        [Property]//是否需要发票
        public int IsNeedBill 
		{
			get{ return _isNeedBill; }
			set{ _isNeedBill = value; }
		}
        [Property]//供应商ID
        public int SupplierId 
		{
			get{ return _supplierId; }
			set{ _supplierId = value; }
		}
        [Property]//地址
        public string DeliveryAddress 
		{
			get{ return _deliveryAddress; }
			set{ _deliveryAddress = value; }
		}
        [Property]//电话
        public int CallTimes 
		{
			get{ return _callTimes; }
			set{ _callTimes = value; }
		}
        [Property]//短信
        public int NoteTimes 
		{
			get{ return _noteTimes; }
			set{ _noteTimes = value; }
		}
        [Property]//超时
        public double OvertimeUserId 
		{
			get{ return _overtimeUserId; }
			set{ _overtimeUserId = value; }
		}
        [Property]//异常标记
        public int UnusualTag 
		{
			get{ return _unusualTag; }
			set{ _unusualTag = value; }
		}
        [Property]//异常内容
        public string UnusualCon 
		{
			get{ return _unusualCon; }
			set{ _unusualCon = value; }
		}
        [Property]//退货原因
        public string ReturnReason 
		{
			get{ return _returnReason; }
			set{ _returnReason = value; }
		}
        [Property]//备忘操作
        public int MemoOpt 
		{
			get{ return _memoOpt; }
			set{ _memoOpt = value; }
		}
        [Property]//售后提交时间
        public DateTime? AfterSaleTime { get; set; }
        [Property]//售后ID
        public int AfterSaleUserId 
		{
			get{ return _afterSaleUserId; }
			set{ _afterSaleUserId = value; }
		}
        [Property]//售后原因
        public string AfterSaleReason 
		{
			get{ return _afterSaleReason; }
			set{ _afterSaleReason = value; }
		}
        [Property]//下单者
        public int PlaceUserId 
		{
			get{ return _placeUserId; }
			set{ _placeUserId = value; }
		}
        [Property]//售后状态
        public int AfterSaleState 
		{
			get{ return _afterSaleState; }
			set{ _afterSaleState = value; }
		}
        [Property]//售后方式
        public string AfterSaleMethod 
		{
			get{ return _afterSaleMethod; }
			set{ _afterSaleMethod = value; }
		}
        [Property]//售后备忘
        public string AfterSaleMemo 
		{
			get{ return _afterSaleMemo; }
			set{ _afterSaleMemo = value; }
		}
        [Property]//售后责任人员
        public string AfterSaleResponsible 
		{
			get{ return _afterSaleResponsible; }
			set{ _afterSaleResponsible = value; }
		}
        [Property]//扣款
        public double DeductFee 
		{
			get{ return _deductFee; }
			set{ _deductFee = value; }
		}
        [Property]//退款
        public double RefundFee 
		{
			get{ return _refundFee; }
			set{ _refundFee = value; }
		}
        [Property] // 处理时间
        public DateTime? HandleTime { get; set; }
        [Property]//是否有新订单
        public int IsHaveNewOrder 
		{
			get{ return _isHaveNewOrder; }
			set{ _isHaveNewOrder = value; }
		}
        [Property]//责任人
        public string ResponsibleUserId 
		{
			get{ return _responsibleUserId; }
			set{ _responsibleUserId = value; }
		}
        /// <summary>
        /// UpdateRelationOrder matches this column against a ctid with its "C1_" prefix stripped.
        /// </summary>
        [Property]//父tid
        public string ptid 
		{
			get{ return _ptid; }
			set{ _ptid = value; }
		}
		//预发货
        [Property]//否是预发货
        public int IsPreDelivery 
		{
			get{ return _isPreDelivery; }
			set{ _isPreDelivery = value; }
		}
        //样品
        [Property]    //是否是样品 1：色差样品 2：成品样品 3：原材料样品
        public int IsSample 
		{
			get{ return _isSample; }
			set{ _isSample = value; }
		}
        [Property]//产品编号
        public int ProductId 
		{
			get{ return _productId; }
			set{ _productId = value; }
		}
        [Property]//等待设计时间
        public DateTime? WaitDesignTime { get; set; }
        [Property]//开始设计的时间
        public DateTime? StartDesignTime { get; set; }
        [Property]//完成设计的时间
        public DateTime? FinishDesignTime { get; set; }
        [Property]//备货完成的时间
        public DateTime? FinishPlaceTime { get; set; }
        [Property]//配送完成的时间
        public DateTime? FinishDeliveryTime { get; set; }
        [Property]//设计者备忘
        public string DesignSelfMemo 
		{
			get{ return _designSelfMemo; }
			set{ _designSelfMemo = value; }
		}
        [Property]//设计费用
        public double DesignPrice 
		{
			get{ return _designPrice; }
			set{ _designPrice = value; }
		}
        [Property]//材料
        public string Material 
		{
			get{ return _material; }
			set{ _material = value; }
		}
        [Property]//工艺
        public string Craft 
		{
			get{ return _craft; }
			set{ _craft = value; }
		}
        [Property]//尺寸
        public string ProductSize 
		{
			get{ return _productSize; }
			set{ _productSize = value; }
		}
        [Property]//数量
        public string ProductCount 
		{
			get{ return _productCount; }
			set{ _productCount = value; }
		}
        [Property] // 异常标记时间
        public DateTime? UnusualTime { get; set; }
        [Property]//自动分单
        public bool IsAutoDispatch 
		{
			get{ return _IsAutoDispatch; }
			set{ _IsAutoDispatch = value; }
		}
        [Property]//审单
        public bool IsVerifyToSupplier 
		{
			get{ return _isVerifyToSupplier; }
			set{ _isVerifyToSupplier = value; }
		}
        [Property]//customerMemo 新页面用
        public string CustomerMemo 
		{
			get{ return _customerMemo; }
			set{ _customerMemo = value; }
		}
        [Property]//payment 新页面用
        public double payment 
		{
			get{ return _payment; }
			set{ _payment = value; }
		}
        [Property]//outSid 新页面用
        public string OutSid 
		{
			get{ return _outSid; }
			set{ _outSid = value; }
		}
        [Property] // 完成售后的时间
        public DateTime? FinishAfterSaleTime { get; set; }
        [Property]//售后预约时间
        public DateTime? AfterSalePreTime { get; set; }
        [Property]//售后付款
        public double AfterSalePayment 
		{
			get{ return _afterSalePayment; }
			set{ _afterSalePayment = value; }
		}
        [Property]//店铺编号
        public int ShopId 
		{
			get{ return _shopId; }
			set{ _shopId = value; }
		}
        [Property]//拆分标记（控制是否插入CE S_Det记录）
        public string SplitTag 
		{
			get{ return _splitTag; }
			set{ _splitTag = value; }
		}
        [Property]//是否售后订单
        public int isAfterSaleOrder 
		{
			get{ return _isAfterSaleOrder; }
			set{ _isAfterSaleOrder = value; }
		}
        [Property]//是否电子面单
        public int isDianziOrder 
		{
			get{ return _isDianziOrder; }
			set{ _isDianziOrder = value; }
		}
        [Property]//最后使用的物流公司
        public string LastBillCpCode 
		{
			get{ return _lastBillCpCode; }
			set{ _lastBillCpCode = value; }
		}
        [Property]//最后使用的快递单号
        public string LastBillWaybillCode 
		{
			get{ return _lastBillWaybillCode; }
			set{ _lastBillWaybillCode = value; }
		}
        [Property] // 付款时间
        public DateTime? pay_time { get; set; }
        //是否顺丰标识
        [Property]
        public int IsSF 
		{
			get{ return _isSF; }
			set{ _isSF = value; }
		}
        [Property]
        public int IsXianHuo 
		{
			get{ return _isXianHuo; }
			set{ _isXianHuo = value; }
		}
        [Property] // 退货完成时间(实际)
        public DateTime? ReturnTime { get; set; }
        [Property]
        public string OtherMemo 
		{
			get{ return _otherMemo; }
			set{ _otherMemo = value; }
		}
        [Property]//售后退货备忘
        public string AfterSaleBackReason 
		{
			get{ return _afterSaleBackReason; }
			set{ _afterSaleBackReason = value; }
		}
        [Property]//审单备注
        public string CheckMemo 
		{
			get{ return _checkMemo; }
			set{ _checkMemo = value; }
		}
        [Property]//是否老客户
        public int IsOldCustomer 
		{
			get{ return _isOldCustomer; }
			set{ _isOldCustomer = value; }
		}
        [Property]//是否允许供应商退款
        public int IsSupplierRefund 
		{
			get{ return _isSupplierRefund; }
			set{ _isSupplierRefund = value; }
		}
        [Property]
        public int IsReadTag 
		{
			get{ return _isReadTag; }
			set{ _isReadTag = value; }
		}
        [Property]//售后类别
        public string AfterSaleMemoType 
		{
			get{ return _afterSaleMemoType; }
			set{ _afterSaleMemoType = value; }
		}
        [Property] // 加急订单
        public DateTime? UrgencyTime { get; set; }
        [Property]//线下订单
        public int IsOffLineOrder 
		{
			get{ return _isOffLineOrder; }
			set{ _isOffLineOrder = value; }
		}
        [Property]//支付信息凭证
        public string PayProofImg 
		{
			get{ return _payProofImg; }
			set{ _payProofImg = value; }
		}
        [Property]//微信天猫单
        public int wechatTag 
		{
			get{ return _wechatTag; }
			set{ _wechatTag = value; }
		}
        [Property]//制作供应商
        public string MakeSupplier 
		{
			get{ return _makeSupplier; }
			set{ _makeSupplier = value; }
		}
        [Property]//售后供应商凭证
        public string AfterSaleSupplierImg 
		{
			get{ return _afterSaleSupplierImg; }
			set{ _afterSaleSupplierImg = value; }
		}
        [Property]//售后供应商ID
        public int AfterSaleResSupId 
		{
			get{ return _afterSaleResSupId; }
			set{ _afterSaleResSupId = value; }
		}
        [Property]//售后供应商状态
        public int AfterSaleSupplierState 
		{
			get{ return _afterSaleSupplierState; }
			set{ _afterSaleSupplierState = value; }
		}
        [Property]//供应商处理说明
        public string AfterSaleSupplierMemo 
		{
			get{ return _afterSaleSupplierMemo; }
			set{ _afterSaleSupplierMemo = value; }
		}
        [Property]//是否老客户多拍
        public int IsOldCustomerMore 
		{
			get{ return _isOldCustomerMore; }
			set{ _isOldCustomerMore = value; }
		}
        [Property]//下单赠品
        public int IsGift 
		{
			get{ return _isGift; }
			set{ _isGift = value; }
		}
        [Property]//老客户转化
        public DateTime? OldCustomerTime { get; set; }
        [Property]//发赠
        public int IsSendGift 
		{
			get{ return _isSendGift; }
			set{ _isSendGift = value; }
		}
        [Property]//省
        public int ParentProfessionId 
		{
			get{ return _parentProfessionId; }
			set{ _parentProfessionId = value; }
		}
        [Property]//市
        public int ProfessionId 
		{
			get{ return _professionId; }
			set{ _professionId = value; }
		}
        [Property]//添加微信
        public int IsAddWechat 
		{
			get{ return _isAddWechat; }
			set{ _isAddWechat = value; }
		}
        [Property]//供应商退款类型
        public string supRefundType 
		{
			get{ return _supRefundType; }
			set{ _supRefundType = value; }
		}
        [Property]//是否将订单申请仲裁
        public int IsArbitrate 
		{
			get{ return _isArbitrate; }
			set{ _isArbitrate = value; }
		}
        [Property]
        public string FileMd5 { get => _fileMd5; set => _fileMd5 = value; }
        [Property] // 审单时间
        public DateTime? CheckOrderTime { get; set; }
        [Property]
        public int ReturnUserType { get => _returnUserType; set => _returnUserType = value; }
        [Property]
        public int DispatchSort { get => _dispatchSort; set => _dispatchSort = value; }
        /// <summary>
        /// GetByCode looks rows up by this column.
        /// </summary>
        [Property]
        public string OrderSn { get => _orderSn; set => _orderSn = value; }
        [Property]
        public string ParentSplitNo { get => _ParentSplitNo; set => _ParentSplitNo = value; }

        /// <summary>
        /// this_ is the alias NHibernate gives the root table in criteria queries, so the column is
        /// qualified to this table. Several cells can share a tid, and with no ordering, which
        /// match comes back is up to the database. The result is null when none match.
        /// </summary>
        public static CeErpTradeCell GetByTid(string tid)
		{
			return CeErpTradeCell.FindFirst(Expression.Sql("this_.tid=?", tid, NHibernateUtil.String));
		}

        public static CeErpTradeCell GetByCtid(string ctid)
        {
            // ctid is the primary key, so at most one row can match.
            return CeErpTradeCell.FindFirst(Expression.Sql("ctid=?", ctid, NHibernateUtil.String));
        }
        public static CeErpTradeCell GetByCtid_M(string ctid)
        {
            // Matches the ctid as given or with "C1_" in front: "123" finds a row keyed "123" or
            // "C1_123". If both exist, the one returned is not ordered. Passing "C1_123" searches
            // "C1_123" and "C1_C1_123".
            return CeErpTradeCell.FindFirst(Expression.Sql("(ctid=? or ctid=?)", new object[] { ctid, "C1_" + ctid }, new NHibernate.Type.IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }

        public static CeErpTradeCell GetByCode(string code)
        {
            return CeErpTradeCell.FindFirst(Expression.Sql("OrderSn=?", code, NHibernateUtil.String));
        }
        public static CeErpTradeCell Get(int id)
		{
			// Queries the ID property through a criterion rather than by primary key, since ID is
			// not the key.
			return CeErpTradeCell.FindFirst( Expression.Eq("ID",id));
		}
        /// <summary>
        /// Deletes with raw SQL, outside ActiveRecord's object tracking, so an instance already
        /// loaded for that row stays in memory.
        /// </summary>
        public static void Del(object id)
		{
			StringBuilder sb = new StringBuilder();
			// Convert.ToInt64 throws on a value that is not numeric, so only a number is formatted
			// into the statement and no quoting is applied.
			sb.AppendFormat("delete from CE_ErpTradeCell where id={0}", Convert.ToInt64(id));
			CeErpTradeCell.ExecuteNonQuery(sb.ToString());
		}
        public static void DelByCtid(object ctid)
        {
            StringBuilder sb = new StringBuilder();
            // Single quotes are doubled so the value stays inside the SQL string literal: O'1
            // becomes 'O''1'. Convert.ToString turns a null argument into an empty string.
            sb.AppendFormat("delete from CE_ErpTradeCell where ctid='{0}'", Convert.ToString(ctid).Replace("'", "''"));
            CeErpTradeCell.ExecuteNonQuery(sb.ToString());
        }


		/// <summary>
		/// MemberwiseClone is shallow. The copy shares the same _trade object and keeps the same ID
		/// and ctid, so saving it as a separate row needs a new ctid first.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		static object uprOrder = new object();

        /// <summary>
        /// 存在子订单时将订单号记录到S_BuChaJia表
        /// </summary>
        /// <param name="ctid"></param>
       public static void UpdateRelationOrder(string ctid)
        {
            // An empty ctid returns without querying. A null ctid throws here, before the try, so
            // that exception reaches the caller.
            if (ctid.Length <= 0) return;

            try
            {
                // IndexOf checks anywhere in the string, not only the start, so "S_88" and "A_S_1"
                // both return at once.
                if (ctid.IndexOf("S_") != -1) return;//子单不查

                string ptid = ctid;
                // The test looks for "C1" anywhere, but only "C1_" is removed. "C1_123" gives ptid
                // "123", while "AC12" passes the test and stays "AC12".
                if (ctid.IndexOf("C1") != -1)
                {
                    ptid = ctid.Replace("C1_", "");
                }
                //开启子订单
                StringBuilder RelationOrderInfo = new StringBuilder();
                // Only whether some cell has this ptid matters; the row found is not read further.
                CeErpTradeCell ceOrderInfo = CeErpTradeCell.FindFirst(Expression.Sql("ptid=?", ptid, NHibernateUtil.String));
                if (ceOrderInfo != null)
                {
                    // The original ctid is recorded, prefix included, not the stripped ptid. Its
                    // quotes are doubled for the literal, and getdate() supplies the SQL Server
                    // time. Nothing here checks for an existing S_BuChaJia entry, so each call
                    // that gets this far adds another row.
                    RelationOrderInfo.AppendFormat("insert into S_BuChaJia(ctid,addtime) values('{0}',getdate()); ", ctid.Replace("'", "''"));
                    CeErpTradeCell.ExecuteNonQuery(RelationOrderInfo.ToString());
                }
            }
            catch (Exception ex)
            {
                // A failure in the lookup or the insert is logged with its message and swallowed,
                // so the caller gets no signal that nothing was recorded.
                XLog.SaveLog(0, "CeErpTradeCell,UpdateRelationOrder,insert" + ex.Message);
            }
        }
    }
}
