-- BizCom database (T-SQL; batches split by GO lines).
-- One table per [ActiveRecord] class, every mapped property a column of the same name; then the
-- columns, tables, views and stored procedures that only the raw SQL in src/ names.

-- CeErpBill
CREATE TABLE CE_ErpBill (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    title nvarchar(200) DEFAULT '',
    tax nvarchar(200) DEFAULT '',
    bank nvarchar(200) DEFAULT '',
    bankac nvarchar(200) DEFAULT '',
    address nvarchar(200) DEFAULT '',
    phone nvarchar(200) DEFAULT '',
    price nvarchar(200) DEFAULT '',
    productId int DEFAULT 0,
    num int DEFAULT 0,
    type nvarchar(200) DEFAULT '',
    sendType nvarchar(200) DEFAULT '',
    email nvarchar(200) DEFAULT '',
    shopName nvarchar(200) DEFAULT '',
    buyer_nick nvarchar(200) DEFAULT '',
    createTime datetime,
    executeTime datetime,
    state int DEFAULT 0,
    userId int DEFAULT 0,
    returnReason nvarchar(max) DEFAULT '',
    modifyTime datetime,
    comId int DEFAULT 0,
    fplsh nvarchar(200) DEFAULT '',
    fpdm nvarchar(200) DEFAULT '',
    fphm nvarchar(200) DEFAULT '',
    failerror nvarchar(200) DEFAULT '',
    img nvarchar(max) DEFAULT '',
    applymemo nvarchar(max) DEFAULT '',
    executeUser nvarchar(200) DEFAULT '',
    billOrderId nvarchar(200) DEFAULT '',
    unit nvarchar(200) DEFAULT ''
)
GO
-- CeErpCustomer
CREATE TABLE CE_ErpCustomer (
    ID int IDENTITY(1,1) PRIMARY KEY,
    buyer_nick nvarchar(200) DEFAULT '',
    star_flag nvarchar(200) DEFAULT '',
    buy_day int DEFAULT 0,
    phone nvarchar(200) DEFAULT '',
    address nvarchar(200) DEFAULT '',
    total_fee float DEFAULT 0,
    buy_count int DEFAULT 0,
    lastbuy_time datetime,
    seller_nick nvarchar(200) DEFAULT '',
    product_count int DEFAULT 0,
    lastTid nvarchar(200) DEFAULT '',
    isMore int DEFAULT 0,
    lastTid2 nvarchar(200) DEFAULT '',
    buyer_id nvarchar(200) DEFAULT '',
    lastbuy_time2 datetime
)
GO
-- CeErpDataSendOrderInfo
CREATE TABLE CE_ErpDataSendOrderInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(200) DEFAULT '',
    isSync bit DEFAULT 0,
    errorBack nvarchar(200) DEFAULT '',
    updateTime datetime,
    dataJson nvarchar(max) DEFAULT ''
)
GO
-- CeErpDesignerBill
CREATE TABLE CE_ErpDesignerBill (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    oid nvarchar(200) DEFAULT '',
    uid int DEFAULT 0,
    userName nvarchar(200) DEFAULT '',
    designerType int DEFAULT 0,
    designerTypeText nvarchar(max) DEFAULT '',
    designNum int DEFAULT 0,
    designSize nvarchar(200) DEFAULT '',
    modifyNum int DEFAULT 0,
    modifySize nvarchar(200) DEFAULT '',
    price float DEFAULT 0,
    realPrice float DEFAULT 0,
    create_time datetime,
    create_u_id int DEFAULT 0,
    create_u_name nvarchar(200) DEFAULT '',
    update_time datetime,
    update_u_id int DEFAULT 0,
    update_u_name nvarchar(200) DEFAULT '',
    isAudit int DEFAULT 0,
    isDel int DEFAULT 0
)
GO
-- CeErpDesignerBillLog
CREATE TABLE CE_ErpDesignerBillLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    orderState int DEFAULT 0,
    create_time datetime,
    cont nvarchar(200) DEFAULT '',
    uId int DEFAULT 0,
    userName nvarchar(200) DEFAULT ''
)
GO
-- CeErpDesignerFinishRate
CREATE TABLE CE_ErpDesignerFinishRate (
    ID int IDENTITY(1,1) PRIMARY KEY,
    did int DEFAULT 0,
    Amount nvarchar(200) DEFAULT '',
    AllOrder int DEFAULT 0,
    WaitDesign int DEFAULT 0,
    Designing int DEFAULT 0,
    DesignFinish int DEFAULT 0,
    FinalizationRate nvarchar(200) DEFAULT '',
    PayPrice nvarchar(200) DEFAULT '',
    CTime datetime
)
GO
-- CeErpDesignerFinishRateNew
CREATE TABLE Ce_ErpDesignerFinishRateNew (
    ID int IDENTITY(1,1) PRIMARY KEY,
    did int DEFAULT 0,
    Amount nvarchar(200) DEFAULT '',
    AllOrder int DEFAULT 0,
    orgid int DEFAULT 0,
    name nvarchar(200) DEFAULT '',
    FinalizationRate int DEFAULT 0,
    FinalizationRate2 int DEFAULT 0,
    afterSaleSum int DEFAULT 0,
    resolutionSum int DEFAULT 0,
    splitSum int DEFAULT 0,
    refund int DEFAULT 0,
    onRefund nvarchar(200) DEFAULT '',
    csplitum int DEFAULT 0,
    Createtime datetime,
    ctime datetime,
    onFinalizationRate nvarchar(200) DEFAULT ''
)
GO
-- CeErpDesignInfo
CREATE TABLE Ce_ErpDesignInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    type int DEFAULT 0,
    tarId int DEFAULT 0,
    shopId int DEFAULT 0,
    designId int DEFAULT 0,
    orders int DEFAULT 0
)
GO
-- CeErpExpressInfo
CREATE TABLE CE_ErpExpressInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    out_sid nvarchar(200) DEFAULT '',
    company_code nvarchar(200) DEFAULT '',
    company_name nvarchar(200) DEFAULT '',
    import_file nvarchar(200) DEFAULT '',
    supplierUserName nvarchar(200) DEFAULT '',
    state nvarchar(200) DEFAULT '',
    delivery_memo nvarchar(max) DEFAULT '',
    import_time datetime,
    importUserId int DEFAULT 0,
    print_state int DEFAULT 0,
    province nvarchar(200) DEFAULT '',
    order_memo nvarchar(max) DEFAULT '',
    print_time datetime,
    printUser nvarchar(200) DEFAULT '',
    deliveryType nvarchar(200) DEFAULT '',
    isMultiDelivery int DEFAULT 0
)
GO
-- CeErpInvoicingInfo
CREATE TABLE CE_ErpInvoicingInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ComName nvarchar(200) DEFAULT '',
    CName nvarchar(200) DEFAULT '',
    Tax nvarchar(200) DEFAULT '',
    Address nvarchar(200) DEFAULT '',
    Phone nvarchar(200) DEFAULT '',
    Bank nvarchar(200) DEFAULT '',
    BankAcc nvarchar(200) DEFAULT '',
    BillKey nvarchar(200) DEFAULT '',
    legal nvarchar(200) DEFAULT '',
    taxrate nvarchar(200) DEFAULT '',
    LimitPrice float DEFAULT 0
)
GO
-- CeErpMailInfo
CREATE TABLE CE_ErpMailInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    name nvarchar(200) DEFAULT '',
    code nvarchar(200) DEFAULT '',
    cpCode nvarchar(200) DEFAULT '',
    addTime datetime,
    isAuth int DEFAULT 0
)
GO
-- CeErpMessageAPI
CREATE TABLE Ce_ErpMessageAPI (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    ctid nvarchar(200) DEFAULT '',
    userId int DEFAULT 0,
    isVisit bit DEFAULT 0,
    getToApi bit DEFAULT 0,
    creationtime datetime,
    content nvarchar(200) DEFAULT ''
)
GO
-- CeErpMessageTip
CREATE TABLE CE_ErpMessageTip (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    type int DEFAULT 0,
    userId int DEFAULT 0,
    sectionId int DEFAULT 0,
    isVisit bit DEFAULT 0,
    content nvarchar(200) DEFAULT ''
)
GO
-- CeErpMethod
CREATE TABLE CE_ErpMethod (
    id int IDENTITY(1,1) PRIMARY KEY,
    con nvarchar(max) DEFAULT '',
    addTime datetime
)
GO
-- CeErpModular
CREATE TABLE CE_ErpModular (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Url nvarchar(max) DEFAULT '',
    Tag nvarchar(200) DEFAULT '',
    isOperate bit DEFAULT 0,
    Icon nvarchar(max) DEFAULT '',
    ParentID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    OldOrder bit DEFAULT 0,
    Path nvarchar(max) DEFAULT '',
    Sort int DEFAULT 0,
    IsDel bit DEFAULT 0,
    Memo nvarchar(max) DEFAULT '',
    ordernum int DEFAULT 0
)
GO
-- CeErpNotice
CREATE TABLE CE_ErpNotice (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(200) DEFAULT '',
    Con nvarchar(max) DEFAULT '',
    Receiver nvarchar(200) DEFAULT '',
    CreatedTime datetime,
    NoticeTime datetime,
    ReadedCount int DEFAULT 0,
    senderId int DEFAULT 0,
    ReceiverStr nvarchar(200) DEFAULT '',
    NoticeType nvarchar(200) DEFAULT ''
)
GO
-- CeErpNoticeCell
CREATE TABLE CE_ErpNoticeCell (
    ID int IDENTITY(1,1) PRIMARY KEY,
    nid int DEFAULT 0,
    IsRead int DEFAULT 0,
    ReadTime datetime,
    uid int DEFAULT 0
)
GO
-- CeErpOpt
CREATE TABLE CE_ErpOpt (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PCode nvarchar(200) DEFAULT '',
    ParentID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    OldOrder bit DEFAULT 0,
    Path nvarchar(max) DEFAULT '',
    Sort int DEFAULT 0,
    IsDel bit DEFAULT 0,
    Memo nvarchar(max) DEFAULT ''
)
GO
-- CeErpOrderFormData
CREATE TABLE CE_ErpOrderFormData (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    content nvarchar(200) DEFAULT '',
    userId int DEFAULT 0
)
GO
-- CeErpOrganization
CREATE TABLE CE_ErpOrganization (
    ID int IDENTITY(1,1) PRIMARY KEY,
    pemShop nvarchar(200) DEFAULT '',
    ParentID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    OldOrder bit DEFAULT 0,
    Path nvarchar(max) DEFAULT '',
    Sort int DEFAULT 0,
    IsDel bit DEFAULT 0,
    Memo nvarchar(max) DEFAULT ''
)
GO
-- CeErpPermission
CREATE TABLE CE_ErpPermission (
    ID int IDENTITY(1,1) PRIMARY KEY,
    OrgID int DEFAULT 0,
    PostID int DEFAULT 0,
    ModularID int DEFAULT 0
)
GO
-- CeErpPersuade
CREATE TABLE CE_ErpPersuade (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(200) DEFAULT '',
    rtype nvarchar(200) DEFAULT '',
    created datetime,
    con nvarchar(max) DEFAULT '',
    verifyuserid int DEFAULT 0,
    applyuserid int DEFAULT 0,
    pstate int DEFAULT 0,
    verifytime datetime,
    backreason nvarchar(max) DEFAULT '',
    img nvarchar(max) DEFAULT ''
)
GO
-- CeErpPlaceRegister
CREATE TABLE CE_ErpPlaceRegister (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PlactTime datetime,
    DeliveryTime datetime,
    DeliveryCount int DEFAULT 0,
    ReceiveCount int DEFAULT 0,
    OutSid nvarchar(200) DEFAULT '',
    FileName nvarchar(200) DEFAULT '',
    Memo nvarchar(max) DEFAULT '',
    Img nvarchar(max) DEFAULT '',
    AddUserId int DEFAULT 0,
    CreateTime datetime,
    PreOutTime datetime,
    Supplier int DEFAULT 0,
    Did nvarchar(200) DEFAULT '',
    OutLate int DEFAULT 0,
    Surplus int DEFAULT 0,
    tid nvarchar(200) DEFAULT '',
    splitTag nvarchar(200) DEFAULT '',
    CurState nvarchar(200) DEFAULT ''
)
GO
-- CeErpPost
CREATE TABLE CE_ErpPost (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(200) DEFAULT '',
    OrgID int DEFAULT 0,
    Sort int DEFAULT 0,
    DefaultPageModuleID int DEFAULT 0,
    IndexPageReport int DEFAULT 0,
    Code nvarchar(200) DEFAULT '',
    OrderAmountLimit int DEFAULT 0,
    OrderDesignLimit int DEFAULT 0,
    DayOrderLimit int DEFAULT 0
)
GO
-- CEErpPrintModel
CREATE TABLE CE_ErpPrintModel (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ParentID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    OldOrder bit DEFAULT 0,
    Path nvarchar(max) DEFAULT '',
    Sort int DEFAULT 0,
    IsDel bit DEFAULT 0,
    Memo nvarchar(max) DEFAULT ''
)
GO
-- CeErpProcessList
CREATE TABLE CE_ErpProcessList (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Title nvarchar(200) DEFAULT '',
    Con nvarchar(max) DEFAULT '',
    CreatedTime datetime,
    CreateUserId int DEFAULT 0,
    OrgId int DEFAULT 0
)
GO
-- CeErpProduct
CREATE TABLE CE_ErpProduct (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PCategory int DEFAULT 0,
    PCategoryText nvarchar(max) DEFAULT '',
    PSupTypeId nvarchar(200) DEFAULT '',
    PSupType nvarchar(200) DEFAULT '',
    PTypeId nvarchar(200) DEFAULT '',
    PType nvarchar(200) DEFAULT '',
    Spu nvarchar(200) DEFAULT '',
    PNo nvarchar(200) DEFAULT '',
    PName nvarchar(200) DEFAULT '',
    ShortName nvarchar(200) DEFAULT '',
    PNum nvarchar(200) DEFAULT '',
    PMaterial nvarchar(200) DEFAULT '',
    PCraft nvarchar(200) DEFAULT '',
    IsAutoDistribute int DEFAULT 0,
    IsNeedDesignPrice int DEFAULT 0,
    Chang float DEFAULT 0,
    Kuang float DEFAULT 0,
    Gao float DEFAULT 0,
    ChiCunUnit nvarchar(200) DEFAULT '',
    MianJi float DEFAULT 0,
    MianJiUnit nvarchar(200) DEFAULT '',
    TiJi float DEFAULT 0,
    TiJiUnit nvarchar(200) DEFAULT '',
    Weight float DEFAULT 0,
    WeightUnit nvarchar(200) DEFAULT '',
    Color nvarchar(200) DEFAULT '',
    Spec nvarchar(200) DEFAULT '',
    StockUnit nvarchar(200) DEFAULT '',
    LogoPicPath nvarchar(max) DEFAULT '',
    PicPath nvarchar(max) DEFAULT '',
    EvmeVexPrice float DEFAULT 0,
    ChengBenPrice float DEFAULT 0,
    DiaoPaiPrice float DEFAULT 0,
    IsLock int DEFAULT 0,
    IsDel int DEFAULT 0,
    Remark nvarchar(max) DEFAULT '',
    CreateUid int DEFAULT 0,
    CreateUserName nvarchar(200) DEFAULT '',
    CreateTime datetime,
    UpdateUid int DEFAULT 0,
    UpdateUserName nvarchar(200) DEFAULT '',
    UpdateTime datetime,
    IsAllDesignerSelect int DEFAULT 0,
    FormJson nvarchar(max) DEFAULT '',
    uuid nvarchar(200) DEFAULT ''
)
GO
-- CeErpProductHour
CREATE TABLE CE_ErpProductHour (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ProductID int DEFAULT 0,
    kfTime int DEFAULT 0,
    dsjTime int DEFAULT 0,
    sjzTime int DEFAULT 0,
    xdTime int DEFAULT 0,
    fhTime int DEFAULT 0,
    Material nvarchar(200) DEFAULT '',
    Craft nvarchar(200) DEFAULT ''
)
GO
-- CeErpProductPrice
CREATE TABLE CE_ErpProductPrice (
    ID int IDENTITY(1,1) PRIMARY KEY,
    pClass int DEFAULT 0,
    pClassText nvarchar(max) DEFAULT '',
    pType int DEFAULT 0,
    pTypeText nvarchar(max) DEFAULT '',
    ws float DEFAULT 0,
    pMaterial nvarchar(200) DEFAULT '',
    modifyPrice float DEFAULT 0,
    designPrice float DEFAULT 0
)
GO
-- CeErpProfession
CREATE TABLE CE_ErpProfession (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    AddTime datetime
)
GO
-- CeErpReturnCash
CREATE TABLE CE_ErpReturnCash (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    rtype nvarchar(200) DEFAULT '',
    price float DEFAULT 0,
    created datetime,
    verifytime datetime,
    buyer_nick nvarchar(200) DEFAULT '',
    payment float DEFAULT 0,
    returnprice float DEFAULT 0,
    con nvarchar(max) DEFAULT '',
    verifyuserid int DEFAULT 0,
    applyuserid int DEFAULT 0,
    cashstate int DEFAULT 0,
    seller_nick nvarchar(200) DEFAULT '',
    backreason nvarchar(max) DEFAULT '',
    img nvarchar(max) DEFAULT ''
)
GO
-- CeErpSampleCustomer
CREATE TABLE CE_ErpSampleCustomer (
    ID int IDENTITY(1,1) PRIMARY KEY,
    buyer_nick nvarchar(200) DEFAULT '',
    userId nvarchar(200) DEFAULT '',
    phone nvarchar(200) DEFAULT '',
    address nvarchar(200) DEFAULT '',
    lastbuy_time datetime,
    seller_nick nvarchar(200) DEFAULT '',
    lastTid nvarchar(200) DEFAULT '',
    shopId int DEFAULT 0
)
GO
-- CeErpShop
CREATE TABLE CE_ErpShop (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int DEFAULT 0,
    ComName nvarchar(200) DEFAULT '',
    Leader nvarchar(200) DEFAULT '',
    AppSecret nvarchar(200) DEFAULT '',
    ShopName nvarchar(200) DEFAULT '',
    SName nvarchar(200) DEFAULT '',
    ShopType nvarchar(200) DEFAULT '',
    State int DEFAULT 0,
    AddTime datetime,
    Summary nvarchar(max) DEFAULT '',
    refresh_token nvarchar(200) DEFAULT '',
    taobao_user_nick nvarchar(200) DEFAULT '',
    taobao_user_id nvarchar(200) DEFAULT '',
    isTmc bit DEFAULT 0,
    design_app_id nvarchar(200) DEFAULT '',
    design_secret nvarchar(200) DEFAULT '',
    orderAudit bit DEFAULT 0
)
GO
-- CeErpSpecialRefund
CREATE TABLE Ce_ErpSpecialRefund (
    ID int IDENTITY(1,1) PRIMARY KEY,
    refoid nvarchar(200) DEFAULT '',
    refxml nvarchar(200) DEFAULT '',
    whethernotify int DEFAULT 0
)
GO
-- CeErpStayGoods
CREATE TABLE CE_ErpStayGoods (
    stay_id int IDENTITY(1,1) PRIMARY KEY,
    t_id nvarchar(200) DEFAULT '',
    status nvarchar(200) DEFAULT '',
    stay_type nvarchar(200) DEFAULT '',
    shop_name nvarchar(200) DEFAULT '',
    wangwang nvarchar(200) DEFAULT '',
    creata_time datetime,
    create_u_name nvarchar(200) DEFAULT '',
    audit_type int DEFAULT 0,
    create_u_id int DEFAULT 0,
    audit_u_id int DEFAULT 0,
    audit_u_name nvarchar(200) DEFAULT '',
    audit_time datetime,
    audit_text nvarchar(max) DEFAULT '',
    product_id int DEFAULT 0
)
GO
-- CeErpSukuraData
CREATE TABLE CE_ErpSukuraData (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    json nvarchar(max) DEFAULT '',
    type int DEFAULT 0
)
GO
-- CeErpSupplier
CREATE TABLE CE_ErpSupplier (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ComName nvarchar(200) DEFAULT '',
    Leader nvarchar(200) DEFAULT '',
    SType nvarchar(200) DEFAULT '',
    Phone nvarchar(200) DEFAULT '',
    Address nvarchar(200) DEFAULT '',
    Summary nvarchar(max) DEFAULT '',
    AddTime datetime,
    BSort int DEFAULT 0,
    IsAfterSale int DEFAULT 0,
    IsClose int DEFAULT 0,
    XianhuoMemo nvarchar(max) DEFAULT ''
)
GO
-- CeErpSupplierProduct
CREATE TABLE CE_ErpSupplierProduct (
    ID int IDENTITY(1,1) PRIMARY KEY,
    SupplierID int DEFAULT 0,
    ProductID int DEFAULT 0,
    ProductCrafts nvarchar(200) DEFAULT '',
    MinNum int DEFAULT 0,
    MaxNum int DEFAULT 0,
    Area nvarchar(200) DEFAULT '',
    SizeL float DEFAULT 0,
    SizeW float DEFAULT 0,
    Bsort int DEFAULT 0,
    Crafts nvarchar(200) DEFAULT '',
    ProductText nvarchar(max) DEFAULT '',
    ProductIds nvarchar(200) DEFAULT ''
)
GO
-- CeErpTmcLog
CREATE TABLE CE_ErpTmcLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tmctime datetime,
    tmctype nvarchar(200) DEFAULT '',
    tmccon nvarchar(max) DEFAULT ''
)
GO
-- CeErpToManagement
CREATE TABLE CE_ErpToManagement (
    tid nvarchar(100) PRIMARY KEY,
    ctid nvarchar(200) DEFAULT '',
    type int DEFAULT 0
)
GO
-- CeErpTrade
CREATE TABLE CE_ErpTrade (
    tid nvarchar(100) PRIMARY KEY,
    num float DEFAULT 0,
    status nvarchar(200) DEFAULT '',
    type nvarchar(200) DEFAULT '',
    price float DEFAULT 0,
    discount_fee float DEFAULT 0,
    total_fee float DEFAULT 0,
    create_time datetime,
    created datetime,
    pay_time datetime,
    modified datetime,
    end_time datetime,
    buyer_nick nvarchar(200) DEFAULT '',
    step_trade_status nvarchar(200) DEFAULT '',
    step_paid_fee float DEFAULT 0,
    shipping_type nvarchar(200) DEFAULT '',
    adjust_fee float DEFAULT 0,
    trade_from nvarchar(200) DEFAULT '',
    seller_flag nvarchar(200) DEFAULT '',
    seller_nick nvarchar(200) DEFAULT '',
    payment float DEFAULT 0,
    seller_rate bit DEFAULT 0,
    post_fee float DEFAULT 0,
    receiver_name nvarchar(200) DEFAULT '',
    receiver_country nvarchar(200) DEFAULT '',
    receiver_state nvarchar(200) DEFAULT '',
    receiver_city nvarchar(200) DEFAULT '',
    receiver_town nvarchar(200) DEFAULT '',
    receiver_district nvarchar(200) DEFAULT '',
    receiver_address nvarchar(200) DEFAULT '',
    receiver_zip nvarchar(200) DEFAULT '',
    receiver_mobile nvarchar(200) DEFAULT '',
    receiver_phone nvarchar(200) DEFAULT '',
    consign_time datetime,
    received_payment float DEFAULT 0,
    delivery_time datetime,
    collect_time datetime,
    sign_time datetime,
    buyer_message nvarchar(200) DEFAULT '',
    buyer_memo nvarchar(max) DEFAULT '',
    seller_memo nvarchar(max) DEFAULT '',
    posCode nvarchar(200) DEFAULT '',
    buyer_id nvarchar(200) DEFAULT '',
    IsNew bit DEFAULT 0,
    unrefundedAmount float DEFAULT 0,
    orderFrom int DEFAULT 0,
    orderType int DEFAULT 0,
    confirmTime datetime
)
GO
-- CeErpTradeAfterSaleExtend
CREATE TABLE Ce_ErpTradeAfterSaleExtend (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    RefundFees nvarchar(200) DEFAULT '',
    AfterSaleBackImg nvarchar(max) DEFAULT '',
    IsComplain int DEFAULT 0,
    IsBad int DEFAULT 0,
    AfterSalSend int DEFAULT 0,
    ExpressNo nvarchar(200) DEFAULT '',
    VerifyStates nvarchar(200) DEFAULT '',
    IsOriginal bit DEFAULT 0,
    TextResult nvarchar(200) DEFAULT '',
    diffResultPrice float DEFAULT 0,
    diffPhysical nvarchar(200) DEFAULT '',
    supplierResponsible nvarchar(200) DEFAULT '',
    ChangeNum int DEFAULT 0,
    DisagreeTime datetime,
    DisagreeTimeOut int DEFAULT 0
)
GO
-- CeErpTradeAfterSaleLog
CREATE TABLE Ce_ErpTradeAfterSaleLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ResponsibleId int DEFAULT 0,
    tid nvarchar(200) DEFAULT '',
    Con nvarchar(max) DEFAULT '',
    UserId int DEFAULT 0,
    createdTime datetime,
    Type int DEFAULT 0,
    AfterSaleBackReason nvarchar(max) DEFAULT '',
    AfterSaleBackImg nvarchar(max) DEFAULT ''
)
GO
-- CeErpTradeCell
CREATE TABLE CE_ErpTradeCell (
    ctid nvarchar(100) PRIMARY KEY,
    ID int IDENTITY(1,1),
    tid nvarchar(200) DEFAULT '',
    seller_memo nvarchar(max) DEFAULT '',
    DesignUserId int DEFAULT 0,
    OrderState int DEFAULT 0,
    CustomerUserId int DEFAULT 0,
    IsUrgency bit DEFAULT 0,
    IsRefund int DEFAULT 0,
    IsReturn int DEFAULT 0,
    IsNeedBill int DEFAULT 0,
    SupplierId int DEFAULT 0,
    DeliveryAddress nvarchar(200) DEFAULT '',
    CallTimes int DEFAULT 0,
    NoteTimes int DEFAULT 0,
    OvertimeUserId float DEFAULT 0,
    UnusualTag int DEFAULT 0,
    UnusualCon nvarchar(max) DEFAULT '',
    ReturnReason nvarchar(max) DEFAULT '',
    MemoOpt int DEFAULT 0,
    AfterSaleTime datetime,
    AfterSaleUserId int DEFAULT 0,
    AfterSaleReason nvarchar(max) DEFAULT '',
    PlaceUserId int DEFAULT 0,
    AfterSaleState int DEFAULT 0,
    AfterSaleMethod nvarchar(200) DEFAULT '',
    AfterSaleMemo nvarchar(max) DEFAULT '',
    AfterSaleResponsible nvarchar(200) DEFAULT '',
    DeductFee float DEFAULT 0,
    RefundFee float DEFAULT 0,
    HandleTime datetime,
    IsHaveNewOrder int DEFAULT 0,
    ResponsibleUserId nvarchar(200) DEFAULT '',
    ptid nvarchar(200) DEFAULT '',
    IsPreDelivery int DEFAULT 0,
    IsSample int DEFAULT 0,
    ProductId int DEFAULT 0,
    WaitDesignTime datetime,
    StartDesignTime datetime,
    FinishDesignTime datetime,
    FinishPlaceTime datetime,
    FinishDeliveryTime datetime,
    DesignSelfMemo nvarchar(max) DEFAULT '',
    DesignPrice float DEFAULT 0,
    Material nvarchar(200) DEFAULT '',
    Craft nvarchar(200) DEFAULT '',
    ProductSize nvarchar(200) DEFAULT '',
    ProductCount nvarchar(200) DEFAULT '',
    UnusualTime datetime,
    IsAutoDispatch bit DEFAULT 0,
    IsVerifyToSupplier bit DEFAULT 0,
    CustomerMemo nvarchar(max) DEFAULT '',
    payment float DEFAULT 0,
    OutSid nvarchar(200) DEFAULT '',
    FinishAfterSaleTime datetime,
    AfterSalePreTime datetime,
    AfterSalePayment float DEFAULT 0,
    ShopId int DEFAULT 0,
    SplitTag nvarchar(200) DEFAULT '',
    isAfterSaleOrder int DEFAULT 0,
    isDianziOrder int DEFAULT 0,
    LastBillCpCode nvarchar(200) DEFAULT '',
    LastBillWaybillCode nvarchar(200) DEFAULT '',
    pay_time datetime,
    IsSF int DEFAULT 0,
    IsXianHuo int DEFAULT 0,
    ReturnTime datetime,
    OtherMemo nvarchar(max) DEFAULT '',
    AfterSaleBackReason nvarchar(max) DEFAULT '',
    CheckMemo nvarchar(max) DEFAULT '',
    IsOldCustomer int DEFAULT 0,
    IsSupplierRefund int DEFAULT 0,
    IsReadTag int DEFAULT 0,
    AfterSaleMemoType nvarchar(max) DEFAULT '',
    UrgencyTime datetime,
    IsOffLineOrder int DEFAULT 0,
    PayProofImg nvarchar(max) DEFAULT '',
    wechatTag int DEFAULT 0,
    MakeSupplier nvarchar(200) DEFAULT '',
    AfterSaleSupplierImg nvarchar(max) DEFAULT '',
    AfterSaleResSupId int DEFAULT 0,
    AfterSaleSupplierState int DEFAULT 0,
    AfterSaleSupplierMemo nvarchar(max) DEFAULT '',
    IsOldCustomerMore int DEFAULT 0,
    IsGift int DEFAULT 0,
    OldCustomerTime datetime,
    IsSendGift int DEFAULT 0,
    ParentProfessionId int DEFAULT 0,
    ProfessionId int DEFAULT 0,
    IsAddWechat int DEFAULT 0,
    supRefundType nvarchar(200) DEFAULT '',
    IsArbitrate int DEFAULT 0,
    FileMd5 nvarchar(200) DEFAULT '',
    CheckOrderTime datetime,
    ReturnUserType int DEFAULT 0,
    DispatchSort int DEFAULT 0,
    OrderSn nvarchar(200) DEFAULT '',
    ParentSplitNo nvarchar(200) DEFAULT ''
)
GO
-- CeErpTradeCellExtend
CREATE TABLE Ce_ErpTradeCellExtend (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(200) DEFAULT '',
    SupState int DEFAULT 0,
    payment_cyt float DEFAULT 0,
    urgentCharge float DEFAULT 0,
    spu_id nvarchar(200) DEFAULT '',
    modExpressCom nvarchar(200) DEFAULT '',
    modExpressNo nvarchar(200) DEFAULT '',
    readMod int DEFAULT 0,
    returnVisit int DEFAULT 0,
    predictFinishDesignTime datetime,
    predictFinishPlaceTime datetime,
    predictFinishSendTime datetime,
    cate1 nvarchar(200) DEFAULT '',
    cate2 nvarchar(200) DEFAULT '',
    scene nvarchar(200) DEFAULT '',
    material nvarchar(200) DEFAULT '',
    offerAmount float DEFAULT 0,
    numbers int DEFAULT 0,
    typeScene nvarchar(200) DEFAULT '',
    opScene nvarchar(200) DEFAULT '',
    craft nvarchar(200) DEFAULT '',
    numberType nvarchar(200) DEFAULT '',
    cate1Id nvarchar(200) DEFAULT '',
    cate2Id nvarchar(200) DEFAULT '',
    cate3Id nvarchar(200) DEFAULT '',
    sceneId nvarchar(200) DEFAULT '',
    typeSceneId nvarchar(200) DEFAULT '',
    opSceneId nvarchar(200) DEFAULT '',
    materialId nvarchar(200) DEFAULT '',
    width float DEFAULT 0,
    height float DEFAULT 0,
    length float DEFAULT 0,
    recSize nvarchar(200) DEFAULT '',
    sizeUnit nvarchar(200) DEFAULT '',
    numberUnit nvarchar(200) DEFAULT '',
    orderFrom int DEFAULT 0,
    quantity int DEFAULT 0,
    discountAmount float DEFAULT 0,
    differentAmount float DEFAULT 0,
    differentSplitNo nvarchar(200) DEFAULT '',
    orderType int DEFAULT 0,
    parentOrderSn nvarchar(200) DEFAULT ''
)
GO
-- CeErpTradeLog
CREATE TABLE CE_ErpTradeLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    OrderState int DEFAULT 0,
    UserId int DEFAULT 0,
    OperateTime datetime,
    Con nvarchar(max) DEFAULT '',
    AfterSaleState int DEFAULT 0
)
GO
-- CeErpTradeOrder
CREATE TABLE CE_ErpTradeOrder (
    oid nvarchar(100) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    buyer_nick nvarchar(200) DEFAULT '',
    refund_status nvarchar(200) DEFAULT '',
    buyer_rate bit DEFAULT 0,
    seller_rate bit DEFAULT 0,
    seller_type nvarchar(200) DEFAULT '',
    status nvarchar(200) DEFAULT '',
    title nvarchar(200) DEFAULT '',
    price float DEFAULT 0,
    num float DEFAULT 0,
    total_fee float DEFAULT 0,
    payment float DEFAULT 0,
    discount_fee float DEFAULT 0,
    adjust_fee float DEFAULT 0,
    is_oversold bit DEFAULT 0,
    store_code nvarchar(200) DEFAULT '',
    sku_id nvarchar(200) DEFAULT '',
    sku_properties_name nvarchar(200) DEFAULT '',
    is_sh_ship bit DEFAULT 0,
    divide_order_fee float DEFAULT 0,
    pic_path nvarchar(max) DEFAULT '',
    bagSize nvarchar(200) DEFAULT '',
    bagCount nvarchar(200) DEFAULT '',
    bagName nvarchar(200) DEFAULT '',
    bagRealCount int DEFAULT 0,
    isBagOrder int DEFAULT 0,
    spu_id nvarchar(200) DEFAULT '',
    ID int IDENTITY(1,1)
)
GO
-- CeErpTradeRefund
CREATE TABLE CE_ErpTradeRefund (
    refund_id nvarchar(100) PRIMARY KEY,
    oid nvarchar(200) DEFAULT '',
    tid nvarchar(200) DEFAULT '',
    total_fee nvarchar(200) DEFAULT '',
    buyer_nick nvarchar(200) DEFAULT '',
    seller_nick nvarchar(200) DEFAULT '',
    created datetime,
    modified datetime,
    order_status nvarchar(200) DEFAULT '',
    status nvarchar(200) DEFAULT '',
    good_status nvarchar(200) DEFAULT '',
    has_good_return bit DEFAULT 0,
    refund_fee nvarchar(200) DEFAULT '',
    payment nvarchar(200) DEFAULT '',
    reason nvarchar(max) DEFAULT '',
    describe nvarchar(max) DEFAULT '',
    refund_phase nvarchar(200) DEFAULT '',
    ResponsibleUserId nvarchar(200) DEFAULT '',
    RefundState int DEFAULT 0,
    ResponsibleUserName nvarchar(200) DEFAULT '',
    Memo nvarchar(max) DEFAULT '',
    IsPartRefund int DEFAULT 0,
    refundDesc nvarchar(max) DEFAULT '',
    buyer_id nvarchar(200) DEFAULT ''
)
GO
-- CeErpTradeResponsible
CREATE TABLE CE_ErpTradeResponsible (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    UserId int DEFAULT 0,
    VerifyState int DEFAULT 0,
    VerifyTime datetime,
    createdTime datetime,
    IsArbitrate int DEFAULT 0,
    IsSup int DEFAULT 0,
    IsFlow int DEFAULT 0,
    ArbitradeMemo nvarchar(max) DEFAULT '',
    BackNum int DEFAULT 0,
    IsTem int DEFAULT 0,
    RefundFee float DEFAULT 0
)
GO
-- CeErpTradeSample
CREATE TABLE CE_ErpTradeSample (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(200) DEFAULT '',
    ReceiveDate datetime,
    AdvanceFee float DEFAULT 0,
    Refund float DEFAULT 0,
    Commission float DEFAULT 0,
    ServiceFee float DEFAULT 0,
    LogisticsFee float DEFAULT 0,
    SampleDate datetime,
    SampleUserId int DEFAULT 0
)
GO
-- CeErpTradeSpu
CREATE TABLE CE_ErpTradeSpu (
    ID int IDENTITY(1,1) PRIMARY KEY,
    createTime datetime,
    spuId nvarchar(200) DEFAULT '',
    tid nvarchar(200) DEFAULT '',
    category nvarchar(200) DEFAULT '',
    serialNumber nvarchar(200) DEFAULT '',
    operate nvarchar(200) DEFAULT '',
    designer nvarchar(200) DEFAULT '',
    atta nvarchar(max) DEFAULT '',
    shopId int DEFAULT 0,
    upTime datetime,
    isSync bit DEFAULT 0,
    message nvarchar(max) DEFAULT ''
)
GO
-- CeErpUser
CREATE TABLE CE_ErpUser (
    ID int IDENTITY(1,1) PRIMARY KEY,
    InfoID int DEFAULT 0,
    Account nvarchar(200) DEFAULT '',
    PassWord nvarchar(200) DEFAULT '',
    CreateTime datetime,
    PreLoginTime datetime,
    CurLoginTime datetime,
    LoginIP nvarchar(200) DEFAULT '',
    Ticket nvarchar(200) DEFAULT '',
    State int DEFAULT 0,
    Station nvarchar(200) DEFAULT '',
    Name nvarchar(200) DEFAULT '',
    isApp int DEFAULT 0,
    Code nvarchar(200) DEFAULT '',
    isOpen bit DEFAULT 0,
    pemShop nvarchar(200) DEFAULT '',
    pemDesign nvarchar(200) DEFAULT '',
    pemVend nvarchar(200) DEFAULT '',
    pemLogistics nvarchar(200) DEFAULT '',
    IsMultiLogin int DEFAULT 0,
    OnDutyTime datetime,
    TeamIds nvarchar(200) DEFAULT '',
    TeamNames nvarchar(200) DEFAULT '',
    OffDutyTime datetime,
    pemExpress nvarchar(200) DEFAULT '',
    ManageOrgIds nvarchar(200) DEFAULT '',
    PersonID int DEFAULT 0
)
GO
-- CeErpUserInfo
CREATE TABLE CE_ErpUserInfo (
    ID int IDENTITY(1,1) PRIMARY KEY,
    NickName nvarchar(200) DEFAULT '',
    Picture nvarchar(max) DEFAULT '',
    Sex nvarchar(200) DEFAULT '',
    Mobile nvarchar(200) DEFAULT '',
    Mobile2 nvarchar(200) DEFAULT '',
    Phone nvarchar(200) DEFAULT '',
    Email nvarchar(200) DEFAULT '',
    CarNumber nvarchar(200) DEFAULT '',
    IdentityCard nvarchar(200) DEFAULT '',
    Party nvarchar(200) DEFAULT '',
    Address nvarchar(200) DEFAULT '',
    BirthDay datetime,
    EnterTime datetime,
    LeaveTime datetime,
    isDel bit DEFAULT 0,
    State int DEFAULT 0,
    Tb nvarchar(200) DEFAULT '',
    Pdd nvarchar(200) DEFAULT '',
    Jd nvarchar(200) DEFAULT '',
    Ali nvarchar(200) DEFAULT '',
    Ding nvarchar(200) DEFAULT '',
    OnDuty int DEFAULT 0,
    DayOrderReceive int DEFAULT 0,
    DayOrderPer float DEFAULT 0,
    BeOnDuty int DEFAULT 0,
    NoFinish int DEFAULT 0,
    Total int DEFAULT 0,
    Finalization int DEFAULT 0,
    Code nvarchar(200) DEFAULT '',
    isOpen bit DEFAULT 0
)
GO
-- CeErpUserPost
CREATE TABLE CE_ErpUserPost (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int DEFAULT 0,
    OrgID int DEFAULT 0,
    PostID int DEFAULT 0
)
GO
-- CeErpZhangDan
CREATE TABLE CE_ErpZhangDan (
    ID int IDENTITY(1,1) PRIMARY KEY,
    tid nvarchar(200) DEFAULT '',
    num int DEFAULT 0,
    price float DEFAULT 0,
    total float DEFAULT 0,
    batchNo nvarchar(200) DEFAULT '',
    logistics nvarchar(200) DEFAULT '',
    logisticsNo nvarchar(200) DEFAULT '',
    logisticsAmount float DEFAULT 0,
    weight float DEFAULT 0,
    fileName nvarchar(200) DEFAULT '',
    province nvarchar(200) DEFAULT '',
    supplierName nvarchar(200) DEFAULT '',
    unusual nvarchar(200) DEFAULT '',
    explain nvarchar(200) DEFAULT '',
    importDate datetime,
    accountedDate datetime,
    importUserId int DEFAULT 0,
    shopId int DEFAULT 0,
    state int DEFAULT 0,
    finishDate datetime
)
GO
-- CeWithdraw
CREATE TABLE CE_Withdraw (
    tid nvarchar(100) PRIMARY KEY,
    userid int DEFAULT 0,
    providerid nvarchar(200) DEFAULT '',
    creationtime datetime,
    acknowledgingtime datetime,
    status int DEFAULT 0
)
GO
-- LogOperate
CREATE TABLE LogOperate (
    id nvarchar(100) PRIMARY KEY,
    create_time datetime,
    operate_ip nvarchar(200) DEFAULT '',
    operate_page nvarchar(200) DEFAULT '',
    create_uid int DEFAULT 0,
    user_name nvarchar(200) DEFAULT ''
)
GO
-- Log_Login
CREATE TABLE Log_Login (
    id nvarchar(100) PRIMARY KEY,
    user_name nvarchar(200) DEFAULT '',
    login_ip nvarchar(200) DEFAULT '',
    is_success int DEFAULT 0,
    err_msg nvarchar(max) DEFAULT '',
    login_time datetime
)
GO
-- SiteInfo
CREATE TABLE SiteInfo (
    id nvarchar(100) PRIMARY KEY,
    site_title nvarchar(200) DEFAULT '',
    web_domain nvarchar(200) DEFAULT '',
    open_ip_white_list int DEFAULT 0,
    ip_white_list nvarchar(max) DEFAULT '',
    remark nvarchar(max) DEFAULT ''
)
GO
-- SupplierLog
CREATE TABLE SupplierLog (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int DEFAULT 0,
    UserName nvarchar(200) DEFAULT '',
    OldContent nvarchar(200) DEFAULT '',
    NewContent nvarchar(200) DEFAULT '',
    ModifyTime datetime
)
GO
-- SConcealType  (ComBase.Query view: view_ConcealType)
CREATE TABLE S_ConcealType (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ParentID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    OldOrder bit DEFAULT 0,
    Path nvarchar(max) DEFAULT '',
    Sort int DEFAULT 0,
    IsDel bit DEFAULT 0,
    Memo nvarchar(max) DEFAULT ''
)
GO
-- SUser  (ComBase.Query view: view_User)
CREATE TABLE S_User (
    ID int IDENTITY(1,1) PRIMARY KEY,
    lgName nvarchar(200) DEFAULT '',
    NickName nvarchar(200) DEFAULT '',
    RealName nvarchar(200) DEFAULT '',
    Mobile nvarchar(200) DEFAULT '',
    lgPwd nvarchar(200) DEFAULT '',
    UserPic nvarchar(max) DEFAULT '',
    miniopenid nvarchar(200) DEFAULT '',
    openid nvarchar(200) DEFAULT '',
    unionid nvarchar(200) DEFAULT '',
    Sex int DEFAULT 0,
    LoginIP nvarchar(200) DEFAULT '',
    State int DEFAULT 0,
    ExpertID int DEFAULT 0,
    AddTime datetime,
    UserName nvarchar(200) DEFAULT '',
    Email nvarchar(200) DEFAULT '',
    Ticket nvarchar(200) DEFAULT '',
    usermoney float DEFAULT 0
)
GO
-- SZcItem  (ComBase.Query view: view_ZcItem)
CREATE TABLE S_ZcItem (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    Model nvarchar(200) DEFAULT '',
    Dept nvarchar(200) DEFAULT '',
    GetTime datetime,
    LastTerm datetime,
    State int DEFAULT 0,
    AddTime datetime,
    Amount float DEFAULT 0
)
GO
-- XLog  (ComBase.Query view: view_Log)
CREATE TABLE X_Log (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserID int DEFAULT 0,
    Url nvarchar(max) DEFAULT '',
    IpAddress nvarchar(200) DEFAULT '',
    Msg nvarchar(max) DEFAULT '',
    AddTime datetime
)
GO
-- XModular  (ComBase.Query view: view_Modular)
CREATE TABLE X_Modular (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Url nvarchar(max) DEFAULT '',
    Tag nvarchar(200) DEFAULT '',
    isOperate bit DEFAULT 0,
    Icon nvarchar(max) DEFAULT '',
    ParentID int DEFAULT 0,
    Name nvarchar(200) DEFAULT '',
    Code nvarchar(200) DEFAULT '',
    OldOrder bit DEFAULT 0,
    Path nvarchar(max) DEFAULT '',
    Sort int DEFAULT 0,
    IsDel bit DEFAULT 0,
    Memo nvarchar(max) DEFAULT '',
    ordernum int DEFAULT 0
)
GO
-- XPermission  (ComBase.Query view: view_Permission)
CREATE TABLE X_Permission (
    ID int IDENTITY(1,1) PRIMARY KEY,
    OrgID int DEFAULT 0,
    UserID int DEFAULT 0,
    ModularID int DEFAULT 0
)
GO
-- XUser  (ComBase.Query view: view_User)
CREATE TABLE X_User (
    ID int IDENTITY(1,1) PRIMARY KEY,
    RoleID int DEFAULT 0,
    Account nvarchar(200) DEFAULT '',
    PassWord nvarchar(200) DEFAULT '',
    CreateTime datetime,
    PreLoginTime datetime,
    CurLoginTime datetime,
    LoginIP nvarchar(200) DEFAULT '',
    Ticket nvarchar(200) DEFAULT '',
    State int DEFAULT 0,
    Station nvarchar(200) DEFAULT '',
    PersonID int DEFAULT 0
)
GO

-- Tables that only the raw SQL names
CREATE TABLE ce_erpperson (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Code nvarchar(200) DEFAULT ''
)
GO
CREATE TABLE ce_erppersonpost (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PersonID int DEFAULT 0
)
GO
CREATE TABLE S_BuChaJia (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ctid nvarchar(100) DEFAULT '',
    addtime datetime
)
GO
CREATE TABLE LC_SysRoleToResource (
    ID int IDENTITY(1,1) PRIMARY KEY,
    RoleID int DEFAULT 0,
    ResCode nvarchar(200) DEFAULT ''
)
GO
CREATE TABLE lc_user (
    ID int IDENTITY(1,1) PRIMARY KEY,
    UserName nvarchar(200) DEFAULT '',
    NickName nvarchar(200) DEFAULT '',
    Mobile nvarchar(50) DEFAULT '',
    Email nvarchar(200) DEFAULT '',
    PassWord nvarchar(200) DEFAULT ''
)
GO

-- Views the raw SQL reads
CREATE VIEW view_erppermission AS
SELECT p.ID, p.OrgID, p.PostID, p.ModularID, m.Name, m.Code, m.Tag, m.Url, m.Icon, m.ParentID, m.isOperate, m.IsDel, m.Sort
FROM CE_ErpPermission p JOIN CE_ErpModular m ON m.ID = p.ModularID
GO
CREATE VIEW view_permission AS
SELECT p.ID, p.OrgID, p.UserID, p.ModularID, m.Name, m.Tag, m.Url, m.Icon, m.ParentID, m.isOperate, m.IsDel, m.Sort
FROM X_Permission p JOIN X_Modular m ON m.ID = p.ModularID
GO
CREATE VIEW view_ErpUser AS
SELECT u.ID, u.InfoID, u.Account, u.Name, u.State, u.isOpen, isnull(i.OnDuty, 0) AS OnDuty
FROM CE_ErpUser u LEFT JOIN CE_ErpUserInfo i ON i.ID = u.InfoID
GO

-- Views that ComBase.Query derives from the X_ and S_ tables (X_ and S_ become view_; X_User and
-- S_User both give view_User, which reads X_User; view_Permission is view_permission above)
CREATE VIEW view_User AS SELECT * FROM X_User
GO
CREATE VIEW view_Log AS SELECT * FROM X_Log
GO
CREATE VIEW view_Modular AS SELECT * FROM X_Modular
GO
CREATE VIEW view_ConcealType AS SELECT * FROM S_ConcealType
GO
CREATE VIEW view_ZcItem AS SELECT * FROM S_ZcItem
GO

-- Serial codes: each procedure keeps its own counter per tag
CREATE TABLE Sys_GenCode (
    tag nvarchar(50) PRIMARY KEY,
    num int DEFAULT 0
)
GO
CREATE TABLE Sys_GenCode2 (
    tag nvarchar(50) PRIMARY KEY,
    num int DEFAULT 0
)
GO
CREATE TABLE Sys_Hid (
    compid nvarchar(10),
    hid nvarchar(10),
    num int DEFAULT 0
)
GO
CREATE PROCEDURE sp_getgencode @tag varchar(20), @prefix varchar(20), @codelen int, @otag varchar(50) OUTPUT
AS
BEGIN
    DECLARE @num int
    IF (SELECT count(0) FROM Sys_GenCode WHERE tag = @tag) < 1
        INSERT INTO Sys_GenCode (tag, num) VALUES (@tag, 0)
    UPDATE Sys_GenCode SET num = num + 1 WHERE tag = @tag
    SELECT @num = num FROM Sys_GenCode WHERE tag = @tag
    SET @otag = @prefix + RIGHT(REPLICATE('0', @codelen) + CONVERT(varchar, @num), @codelen)
END
GO
CREATE PROCEDURE sp_getgencode2 @tag varchar(20), @prefix varchar(20), @codelen int, @otag varchar(50) OUTPUT
AS
BEGIN
    DECLARE @num int
    IF (SELECT count(0) FROM Sys_GenCode2 WHERE tag = @tag) < 1
        INSERT INTO Sys_GenCode2 (tag, num) VALUES (@tag, 0)
    UPDATE Sys_GenCode2 SET num = num + 1 WHERE tag = @tag
    SELECT @num = num FROM Sys_GenCode2 WHERE tag = @tag
    SET @otag = @prefix + RIGHT(REPLICATE('0', @codelen) + CONVERT(varchar, @num), @codelen)
END
GO
-- The next number for the company and tag, after the prefix in @indate; saved when @inupd = 'yes'
CREATE PROCEDURE gf_GetHid @compid nvarchar(10), @ls_hid nvarchar(10), @indate nvarchar(10), @inupd nvarchar(10), @ls_rhid varchar(20) OUTPUT
AS
BEGIN
    DECLARE @num int
    SELECT @num = isnull(max(num), 0) + 1 FROM Sys_Hid WHERE compid = @compid AND hid = @ls_hid
    IF @inupd = 'yes'
    BEGIN
        IF (SELECT count(0) FROM Sys_Hid WHERE compid = @compid AND hid = @ls_hid) < 1
            INSERT INTO Sys_Hid (compid, hid, num) VALUES (@compid, @ls_hid, @num)
        ELSE
            UPDATE Sys_Hid SET num = @num WHERE compid = @compid AND hid = @ls_hid
    END
    SET @ls_rhid = @indate + CONVERT(varchar, @num)
END
GO

-- Mobile verification: sp_SendSms records the code for the SMS gateway (not part of this project),
-- sp_VerifyMobile checks it against the latest code recorded for the user and mobile
CREATE TABLE Sys_SmsOutbox (
    ID int IDENTITY(1,1) PRIMARY KEY,
    userId int DEFAULT 0,
    mobile nvarchar(20) DEFAULT '',
    verifyCode nvarchar(10) DEFAULT '',
    addTime datetime
)
GO
CREATE PROCEDURE sp_SendSms @userId int, @mobile varchar(20), @verifyCode varchar(10), @errMsg varchar(100) OUTPUT
AS
BEGIN
    IF isnull(@mobile, '') = ''
        SET @errMsg = 'mobile is empty'
    ELSE
    BEGIN
        INSERT INTO Sys_SmsOutbox (userId, mobile, verifyCode, addTime) VALUES (@userId, @mobile, @verifyCode, getdate())
        SET @errMsg = ''
    END
END
GO
CREATE PROCEDURE sp_VerifyMobile @userId int, @mobile varchar(20), @verifyCode varchar(10), @errMsg varchar(100) OUTPUT
AS
BEGIN
    DECLARE @code varchar(10)
    SELECT TOP 1 @code = verifyCode FROM Sys_SmsOutbox WHERE userId = @userId AND mobile = @mobile ORDER BY ID DESC
    IF isnull(@code, '') <> '' AND @code = @verifyCode
    BEGIN
        UPDATE S_User SET Mobile = @mobile WHERE ID = @userId
        SET @errMsg = ''
    END
    ELSE
        SET @errMsg = 'verify code is wrong'
END
GO

-- The settings row that SiteInfo.Update(bool, ...) rewrites
INSERT INTO SiteInfo (id) VALUES ('1')
GO
