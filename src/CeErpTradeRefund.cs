/*
 * Represents after-sales refund records in the CE_ErpTradeRefund table, one row per refund_id,
 * linked to an order by tid and to a sub-order by oid. Money fields are kept as strings that start
 * as "". Both status, a string, and RefundState, an integer, are stored as separate columns.
 * Static helpers delete by order number with a hand-built SQL statement and fetch single records
 * by refund id, by order, or by order or sub-order combined with refund id.
 */
using System;
using System.Linq;
using System.Text;
using Castle.ActiveRecord; 
using NHibernate.Criterion;
namespace BizCom
{
  /// <summary>
  /// 售后管理
  /// </summary>
  [ActiveRecord("CE_ErpTradeRefund")]
  public class CeErpTradeRefund : ComBase<CeErpTradeRefund>
  {
    /// <summary>
    /// The key is assigned manually, so the caller must set refund_id before saving; the database
    /// does not generate it.
    /// </summary>
    [PrimaryKey(PrimaryKeyType.Manual)]
    public String refund_id { get; set; }

    private String _oid = "";
    /// <summary>
    /// 子订单编号
    /// </summary> 
		
    [Property]
    public String oid
    {
      get
      {
        return this._oid;
      }
      set
      {
        this._oid = value;
      }
    }

    private String _tid = "";
    /// <summary>
    /// 订单编号
    /// </summary> 
		
    [Property]
    public String tid
    {
      get
      {
        return this._tid;
      }
      set
      {
        this._tid = value;
      }
    }

    /// <summary>
    /// Total, refund and compensation amounts are strings, not numbers, so any arithmetic needs
    /// parsing by the caller, and "" means no value.
    /// </summary>
    private String _total_fee = "";
    /// <summary>
    /// 实付金额
    /// </summary> 
		
    [Property]
    public String total_fee
    {
      get
      {
        return this._total_fee;
      }
      set
      {
        this._total_fee = value;
      }
    }

    private String _buyer_nick = "";
    /// <summary>
    /// 买家会员名
    /// </summary> 
		
    [Property]
    public String buyer_nick
    {
      get
      {
        return this._buyer_nick;
      }
      set
      {
        this._buyer_nick = value;
      }
    }

    private String _seller_nick = "";
    /// <summary>
    /// 卖家名半角
    /// </summary> 
		
    [Property]
    public String seller_nick
    {
      get
      {
        return this._seller_nick;
      }
      set
      {
        this._seller_nick = value;
      }
    }


    /// <summary>
    /// 创建时间 申请时间
    /// </summary>
    [Property]
    public Nullable<DateTime> created { get; set; }


    /// <summary>
    /// 修改时间 修改时间
    /// </summary>
    [Property]
    public Nullable<DateTime> modified { get; set; }

    private String _order_status = "";
    /// <summary>
    /// 子订单状态
    /// </summary> 
		
    [Property]
    public String order_status
    {
      get
      {
        return this._order_status;
      }
      set
      {
        this._order_status = value;
      }
    }

    private String _status = "";
    /// <summary>
    /// 售后状态
    /// </summary> 
		
    [Property]
    public String status
    {
      get
      {
        return this._status;
      }
      set
      {
        this._status = value;
      }
    }

    private String _good_status = "";
    /// <summary>
    /// 货物状态
    /// </summary> 
		
    [Property]
    public String good_status
    {
      get
      {
        return this._good_status;
      }
      set
      {
        this._good_status = value;
      }
    }

    /// <summary>
    /// Mapped as a boolean even though the summary describes 0 and 1; false is the default.
    /// </summary>
    private Boolean _has_good_return = false;
    /// <summary>
    /// 退货退款 0 否 1 是
    /// </summary> 
		
    [Property]
    public Boolean has_good_return
    {
      get
      {
        return this._has_good_return;
      }
      set
      {
        this._has_good_return = value;
      }
    }

    private String _refund_fee = "";
    /// <summary>
    /// 退款金额
    /// </summary> 
		
    [Property]
    public String refund_fee
    {
      get
      {
        return this._refund_fee;
      }
      set
      {
        this._refund_fee = value;
      }
    }

    private String _payment = "";
    /// <summary>
    /// 商家补偿金额半角
    /// </summary> 
		
    [Property]
    public String payment
    {
      get
      {
        return this._payment;
      }
      set
      {
        this._payment = value;
      }
    }

    private String _reason = "";
    /// <summary>
    /// 退款原因
    /// </summary> 
		
    [Property]
    public String reason
    {
      get
      {
        return this._reason;
      }
      set
      {
        this._reason = value;
      }
    }

    private String _describe = "";
    /// <summary>
    /// 申请原因
    /// </summary> 
		
    [Property]
    public String describe
    {
      get
      {
        return this._describe;
      }
      set
      {
        this._describe = value;
      }
    }

    private String _refund_phase = "";
    /// <summary>
    /// 处理阶段
    /// </summary> 
		
    [Property]
    public String refund_phase
    {
      get
      {
        return this._refund_phase;
      }
      set
      {
        this._refund_phase = value;
      }
    }

    private String _responsibleUserId = "";
    /// <summary>
    /// 责任人员Id
    /// </summary> 
		
    [Property]
    public String ResponsibleUserId
    {
      get
      {
        return this._responsibleUserId;
      }
      set
      {
        this._responsibleUserId = value;
      }
    }

    /// <summary>
    /// This integer state is separate from the string status column above, and the two are set
    /// independently.
    /// </summary>
    private Int32 _refundState = 0;
    /// <summary>
    /// 售后状态
    /// </summary> 
		
    [Property]
    public Int32 RefundState
    {
      get
      {
        return this._refundState;
      }
      set
      {
        this._refundState = value;
      }
    }

    private String _responsibleUserName = "";
    /// <summary>
    /// 责任人员
    /// </summary> 
		
    [Property]
    public String ResponsibleUserName
    {
      get
      {
        return this._responsibleUserName;
      }
      set
      {
        this._responsibleUserName = value;
      }
    }

    private String _memo = "";
    /// <summary>
    /// 备注
    /// </summary> 
		
    [Property]
    public String Memo
    {
      get
      {
        return this._memo;
      }
      set
      {
        this._memo = value;
      }
    }

    /// <summary>
    /// Per the summary, 1 marks a partial refund; it starts at 0.
    /// </summary>
    private Int32 _isPartRefund = 0;
    /// <summary>
    /// 是否部分退款 1部分
    /// </summary> 
		
    [Property]
    public Int32 IsPartRefund
    {
      get
      {
        return this._isPartRefund;
      }
      set
      {
        this._isPartRefund = value;
      }
    }

    private String _refundDesc = "";
    /// <summary>
    /// 退款原因补充
    /// </summary> 
		
    [Property]
    public String refundDesc
    {
      get
      {
        return this._refundDesc;
      }
      set
      {
        this._refundDesc = value;
      }
    }
    private String _buyer_id = "";
    /// <summary>
    /// 买家会员编号
    /// </summary> 
		
    [Property]
    public String buyer_id
    {
      get
      {
        return this._buyer_id;
      }
      set
      {
        this._buyer_id = value;
      }
    }
    #region 静态方法
    /// <summary>
    /// Deletes by the tid column, not by refund_id, so every refund row of that order is removed.
    /// Convert.ToString turns a null id into "", and doubling each single quote keeps the value
    /// inside one SQL string literal.
    /// </summary>
    public static void Del(object id)
    {
      StringBuilder strSql = new StringBuilder();
      strSql.AppendFormat(@"delete from CE_ErpTradeRefund where tid='" + Convert.ToString(id).Replace("'", "''") + "'");
      CeErpTradeRefund.ExecuteNonQuery(strSql.ToString());
    }
    public static CeErpTradeRefund Get(string rid) { 
        // Looks up by the manual primary key through a criterion and returns null when no row
        // matches.
        return FindFirst(Restrictions.Eq("refund_id", rid));
    }
    public static CeErpTradeRefund GetByTid(string rid)
    {
        // An order can have several refund rows, and this returns only the first match with no
        // ordering, or null when there is none.
        return FindFirst(Restrictions.Eq("tid", rid));
    }
    public static CeErpTradeRefund GetByTidAndReId(string rid, string refundid)
    {
        // Both restrictions must hold: the rid parameter is matched against tid and refundid
        // against refund_id.
        return FindFirst(Restrictions.Eq("tid", rid), Restrictions.Eq("refund_id", refundid));
    }
    public static CeErpTradeRefund GetByOidAndReId(string rid, string refundid)
    {
        // Here rid is matched against the sub-order column oid, together with refund_id.
        return FindFirst(Restrictions.Eq("oid", rid), Restrictions.Eq("refund_id", refundid));
    }
      #endregion


  }
}
