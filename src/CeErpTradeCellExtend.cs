/*
 * Stores one extension row per sub-order in the Ce_ErpTradeCellExtend table through Castle
 * ActiveRecord. The row holds pricing, category and spec ids, dimensions, units, order source and
 * order type, and the persistence calls it uses are inherited through
 * ComBase<CeErpTradeCellExtend>. Each string property with a backing field starts as "" and each
 * numeric one as 0, except orderFrom and orderType, which start at 10, so a fresh instance never
 * carries null strings. The three predicted-time properties are nullable auto-properties and stay
 * null until set. createInfo first calls getByTid, then inserts or updates depending on whether a
 * row was found, so it works as an upsert keyed on ctid.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Linq;
namespace BizCom
{
    /// <summary>
    /// 子订单扩展表
    /// </summary>
    [ActiveRecord("Ce_ErpTradeCellExtend")]
    public class CeErpTradeCellExtend : ComBase<CeErpTradeCellExtend>
    {
        /// <summary>
        /// The database assigns this identity value on insert, so it stays 0 on an unsaved
        /// instance; createInfo relies on that 0 to choose between Create and Update.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Identity)]
        public int ID { get; set; }

        /// <summary>
        /// getByTid matches on this column, and createInfo always writes it, so it is the lookup
        /// key that ties the extension row to its sub-order.
        /// </summary>
        private String _ctid = "";
        /// <summary>
        /// 订单详情
        /// </summary>
      
        [Property]
        public String ctid
        {
            get
            {
                return this._ctid;
            }
            set
            {
                this._ctid = value;
            }
        }

        private int _supState = 0;
        /// <summary>
        /// 售后状态
        /// </summary>
       
        [Property]
        public int SupState
        {
            get
            {
                return this._supState;
            }
            set
            {
                this._supState = value;
            }
        }
        
        /// <summary>
        /// Money values in this class, such as printing cost, urgent charge, quote, discount and
        /// price difference, are plain doubles that start at 0.
        /// </summary>
        private double _payment_cyt = 0;
        /// <summary>
        /// 印刷费用
        /// </summary>
      
        [Property]
        public double payment_cyt
        {
            get
            {
                return this._payment_cyt;
            }
            set
            {
                this._payment_cyt = value;
            }
        }

        private double _urgentCharge = 0;
        /// <summary>
        /// 加急费
        /// </summary>
      
        [Property]
        public double urgentCharge
        {
            get
            {
                return this._urgentCharge;
            }
            set
            {
                this._urgentCharge = value;
            }
        }

        private string _spu_id = "";
        /// <summary>
        /// 企业spu
        /// </summary>
       
        [Property]
        public String spu_id
        {
            get
            {
                return this._spu_id;
            }
            set
            {
                this._spu_id = value;
            }
        }
       
        private String _modExpressCom = "";
        /// <summary>
        /// 修改的物流公司
        /// </summary>
       
        [Property]
        public String modExpressCom
        {
            get
            {
                return this._modExpressCom;
            }
            set
            {
                this._modExpressCom = value;
            }
        }
      
        private String _modExpressNo = "";
        /// <summary>
        /// 修改的物流单号
        /// </summary>
       
        [Property]
        public String modExpressNo
        {
            get
            {
                return this._modExpressNo;
            }
            set
            {
                this._modExpressNo = value;
            }
        }
      
        private int _readMod = 0;
        /// <summary>
        /// 云仓读取设置状态
        /// </summary>
       
        [Property]
        public int readMod
        {
            get
            {
                return this._readMod;
            }
            set
            {
                this._readMod = value;
            }
        }
       
        /// <summary>
        /// A new instance starts at 0, which the summary's code list reads as not yet visited, not
        /// the -1 "not set" value.
        /// </summary>
        private int _returnVisit = 0;
        /// <summary>
        /// 是否已回访过 -1未设置 0未回访 1未及时 2及时
        /// </summary>
       
        [Property]
        public int returnVisit
        {
            get
            {
                return this._returnVisit;
            }
            set
            {
                this._returnVisit = value;
            }
        }

        /// <summary>
        /// 预计设计完成时间
        /// </summary>
        [Property]
        public DateTime? predictFinishDesignTime { get; set; }

        /// <summary>
        /// 预计制作完成时间
        /// </summary>
        [Property]
        public DateTime? predictFinishPlaceTime { get; set; }

        /// <summary>
        /// 预计发货时间
        /// </summary>
        [Property]
        public DateTime? predictFinishSendTime { get; set; }

        private string _cate1 = "";
        /// <summary>
        /// 一级品类
        /// </summary>
       
        [Property]
        public String cate1
        {
            get
            {
                return this._cate1;
            }
            set
            {
                this._cate1 = value;
            }
        }

        private string _cate2 = "";
        /// <summary>
        /// 二级品类
        /// </summary>
       
        [Property]
        public String cate2
        {
            get
            {
                return this._cate2;
            }
            set
            {
                this._cate2 = value;
            }
        }

        private string _scene = "";
        /// <summary>
        /// 针对规格
        /// </summary>
       
        [Property]
        public String scene
        {
            get
            {
                return this._scene;
            }
            set
            {
                this._scene = value;
            }
        }

        private string _material = "";
        /// <summary>
        /// 材料  //通明PP折叠
        /// </summary>
       
        [Property]
        public String material
        {
            get
            {
                return this._material;
            }
            set
            {
                this._material = value;
            }
        }

        private double _offerAmount = 0;
        /// <summary>
        /// 报价
        /// </summary>
       
        [Property]
        public double offerAmount
        {
            get
            {
                return this._offerAmount;
            }
            set
            {
                this._offerAmount = value;
            }
        }

        private int _numbers = 0;
        /// <summary>
        /// 尺寸张数  //56
        /// </summary>
       
        [Property]
        public int numbers
        {
            get
            {
                return this._numbers;
            }
            set
            {
                this._numbers = value;
            }
        }

        private string _typeScene = "";
        /// <summary>
        /// 类型其他规格
        /// </summary>
       
        [Property]
        public String typeScene
        {
            get
            {
                return this._typeScene;
            }
            set
            {
                this._typeScene = value;
            }
        }

        private string _opScene = "";
        /// <summary>
        /// 操作规格
        /// </summary>
       
        [Property]
        public String opScene
        {
            get
            {
                return this._opScene;
            }
            set
            {
                this._opScene = value;
            }
        }

        private string _craft = "";
        /// <summary>
        /// 工艺
        /// </summary>
       
        [Property]
        public String craft
        {
            get
            {
                return this._craft;
            }
            set
            {
                this._craft = value;
            }
        }

        private string _numberType = "";
        /// <summary>
        /// 尺寸种类
        /// </summary>
       
        [Property]
        public String numberType
        {
            get
            {
                return this._numberType;
            }
            set
            {
                this._numberType = value;
            }
        }

        private string _cate1Id = "";
        /// <summary>
        /// 一级品类Id
        /// </summary>
       
        [Property]
        public String cate1Id
        {
            get
            {
                return this._cate1Id;
            }
            set
            {
                this._cate1Id = value;
            }
        }

        private string _cate2Id = "";
        /// <summary>
        /// 二级品类Id
        /// </summary>
       
        [Property]
        public String cate2Id
        {
            get
            {
                return this._cate2Id;
            }
            set
            {
                this._cate2Id = value;
            }
        }

        private string _cate3Id = "";
        /// <summary>
        /// 三级品类Id
        /// </summary>
       
        [Property]
        public String cate3Id
        {
            get
            {
                return this._cate3Id;
            }
            set
            {
                this._cate3Id = value;
            }
        }

        private string _sceneId = "";
        /// <summary>
        /// 规格Id传入
        /// </summary>
       
        [Property]
        public String sceneId
        {
            get
            {
                return this._sceneId;
            }
            set
            {
                this._sceneId = value;
            }
        }

        private string _typeSceneId = "";
        /// <summary>
        /// 类型隐藏规格Id
        /// </summary>
       
        [Property]
        public String typeSceneId
        {
            get
            {
                return this._typeSceneId;
            }
            set
            {
                this._typeSceneId = value;
            }
        }

        private string _opSceneId = "";
        /// <summary>
        /// 操作规格Id
        /// </summary>
       
        [Property]
        public String opSceneId
        {
            get
            {
                return this._opSceneId;
            }
            set
            {
                this._opSceneId = value;
            }
        }  

        private string _materialId = "";
        /// <summary>
        /// 材料Id
        /// </summary>
       
        [Property]
        public String materialId
        {
            get
            {
                return this._materialId;
            }
            set
            {
                this._materialId = value;
            }
        }

        /// <summary>
        /// Width, height and length all start at 0, so an unset dimension can't be told apart from
        /// a real zero by value alone.
        /// </summary>
        private double _width = 0;
        /// <summary>
        /// 宽度
        /// </summary>
       
        [Property]
        public double width
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
            }
        }

        private double _height = 0;
        /// <summary>
        /// 高度
        /// </summary>
       
        [Property]
        public double height
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
            }
        }

        private double _length = 0;
        /// <summary>
        /// 长度
        /// </summary>
       
        [Property]
        public double length
        {
            get
            {
                return this._length;
            }
            set
            {
                this._length = value;
            }
        }

        private string _recSize = "";
        /// <summary>
        /// 记录录入尺寸
        /// </summary>
       
        [Property]
        public String recSize
        {
            get
            {
                return this._recSize;
            }
            set
            {
                this._recSize = value;
            }
        }

        private string _sizeUnit = "";
        /// <summary>
        /// 尺寸单位
        /// </summary>
       
        [Property]
        public String sizeUnit
        {
            get
            {
                return this._sizeUnit;
            }
            set
            {
                this._sizeUnit = value;
            }
        }

        private string _numberUnit = "";
        /// <summary>
        /// 数量单位
        /// </summary>
       
        [Property]
        public String numberUnit
        {
            get
            {
                return this._numberUnit;
            }
            set
            {
                this._numberUnit = value;
            }
        }

        /// <summary>
        /// Starts at 10, the WEB code in the summary's list, but createInfo always overwrites it
        /// with its from argument, which also defaults to 10.
        /// </summary>
        private int _orderFrom = 10;
        /// <summary>
        /// 订单来源 10 WEB 20 线下 30 转单 40 分单
        /// </summary>
       
        [Property]
        public int orderFrom
        {
            get
            {
                return this._orderFrom;
            }
            set
            {
                this._orderFrom = value;
            }
        }

        /// <summary>
        /// Starts at 0 even though the summary says it is usually 1; nothing in this class sets it.
        /// </summary>
        private int _quantity = 0;
        /// <summary>
        /// 本件数,一般为1
        /// </summary>
       
        [Property]
        public int quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                this._quantity = value;
            }
        }

        private double _discountAmount = 0;
        /// <summary>
        /// 优惠合计
        /// </summary>
       
        [Property]
        public double discountAmount
        {
            get
            {
                return this._discountAmount;
            }
            set
            {
                this._discountAmount = value;
            }
        }

        private double _differentAmount = 0;
        /// <summary>
        /// 差价
        /// </summary>
       
        [Property]
        public double differentAmount
        {
            get
            {
                return this._differentAmount;
            }
            set
            {
                this._differentAmount = value;
            }
        }

        /// <summary>
        /// Starts as "", so an empty value here means no split-off order number has been recorded.
        /// </summary>
        private string _differentSplitNo = "";
        /// <summary>
        /// 差价分单出来的订单号
        /// </summary>
       
        [Property]
        public String differentSplitNo
        {
            get
            {
                return this._differentSplitNo;
            }
            set
            {
                this._differentSplitNo = value;
            }
        }

        /// <summary>
        /// Starts at 10, the self-run code in the summary's list; createInfo overwrites it with its
        /// type argument, which also defaults to 10.
        /// </summary>
        private int _orderType = 10;
        /// <summary>
        /// 订单类型 10自营 20合作
        /// </summary>
       
        [Property]
        public int orderType
        {
            get
            {
                return this._orderType;
            }
            set
            {
                this._orderType = value;
            }
        }

        private string _parentOrderSn = "";
        /// <summary>
        /// 父订单编号
        /// </summary>
      
        [Property]
        public String parentOrderSn
        {
            get
            {
                return this._parentOrderSn;
            }
            set
            {
                this._parentOrderSn = value;
            }
        }
        #region self
        /// <summary>
        /// 按订单Id获取信息
        /// </summary>
        /// <param name="ctid"></param>
        /// <returns></returns>
        public static CeErpTradeCellExtend getByTid(String ctid)
        {
            // Builds an equality criterion on the mapped ctid property and returns the first
            // matching row, or null when none matches; if several rows share a ctid, no ordering
            // decides which one comes back.
            return FindFirst(Restrictions.Eq("ctid", ctid));
        }
        /// <summary>
        /// 创建子订单扩展信息
        /// </summary>
        public static void createInfo(String tid, int type = 10, int from = 10)
        {
            // The lookup comes first so that repeated calls for the same tid reuse the existing
            // row instead of inserting a duplicate.
            CeErpTradeCellExtend info = CeErpTradeCellExtend.getByTid(tid);
            if (info == null)
            {
                // With no existing row, a fresh instance carries all the defaults above, and its
                // ID is 0, which sends it to Create below.
                info = new CeErpTradeCellExtend();
            }
            info.ctid = tid;
            // Only ctid, orderFrom and orderType are written, and other columns of an existing row
            // keep their values. Both values are always overwritten, though: calling
            // createInfo("T1", 20) on a row whose orderFrom is 30 resets orderFrom to 10 because
            // from falls back to its default.
            info.orderFrom = from;
            info.orderType = type;
            // ID is still 0 only when the instance came from the constructor above, since a loaded
            // row carries its database-assigned identity.
            if (info.ID == 0)
            {
                // Inserts the row, and the database fills in the identity ID.
                info.Create();
            }
            else
            {
                // Writes the mapped properties of the loaded row back, including the orderFrom and
                // orderType just set.
                info.Update();
            }
        }
        #endregion
    }
}
