/*
 * Vendor response records are turned into the program's common models: order and trade pushes for
 * futures and securities become PushOrderRtn and PushTradeRtn, and contract-information query rows
 * become RspQryHQSnapshot quote records. Each method builds a new target object from one source
 * record. Most of the work is copying fields across, renaming prefixed source fields (Futu, Stock,
 * Pt) to shared target names, and filling fixed values where a securities record has no futures
 * field. A few values are derived, such as a default minimum quantity, an underlying code cut out
 * of the contract code, and a price step scaled down by 1000. The methods share no state and
 * depend on no call order.
 */
using System;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Common;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// The TransformUfx overloads are extension methods, and the compiler chooses one from the
    /// static type of the source record. The contract-info converters are ordinary static methods
    /// that take the record as an argument. None of them checks the source for null, so passing
    /// null throws when the first property is read.
    /// </summary>
    public static class TransformData
    {
        #region 对象转换
        /// <summary>
        /// 转换通联委托回报
        /// </summary>
        public static PushOrderRtn TransformUfx(this Prironor.Api.Ufx.Response.UfxPushOrderRtn rsp)
        {
            // Most properties keep their names, but several are renamed on the way:
            // FutuEntrustPrice becomes EntrustPrice, FutuCode becomes Code, FutuName becomes
            // CodeName, PtEntrustReference becomes EntrustReference and EntrustSerialNo becomes
            // SerialNo. WithdrawReason is the only field with an explicit int cast. Both the
            // deprecated WithdrawReference and CurrEntrustPremium and their replacement fields are
            // copied, so consumers reading either name still get a value.
            PushOrderRtn rspOrderRtn = new PushOrderRtn()
            {
                TopicName = rsp.TopicName                         //string 消息主题名          
                , IssueType = rsp.IssueType                       //string 对应的发行类型      
                , InitDate = rsp.InitDate                         //string 交易日              

                , BranchNo = rsp.BranchNo                         //string 机构代码            
                , EntrustNo = rsp.EntrustNo                       //string 委托号              
                , MoneyType = rsp.MoneyType                       //string 币种                
                , FuturesDirection = rsp.FuturesDirection         //char 特殊标志              
                , EntrustBs = rsp.EntrustBs                       //char 买卖方向              
                , HedgeType = rsp.HedgeType                       //char 投保标志              
                , EntrustStatus = rsp.EntrustStatus               //char 委托状态              
                , EntrustType = rsp.EntrustType                   //char 委托类型              
                , ForcedropReason = rsp.ForcedropReason           //char 强制平仓原因          
                , VolumeCondition = rsp.VolumeCondition           //char 成交量类型            
                , TimeCondition = rsp.TimeCondition               //char 时间有效性            
                , BatchNo = rsp.BatchNo                           //int  //批次号
                , OrigEntrustNo = rsp.OrigEntrustNo               //string 原委托号            
                , EntrustTime = rsp.EntrustTime                   //string 委托时间            
                , ReportTime = rsp.ReportTime                     //string 申报时间            
                , FeedbackTime = rsp.FeedbackTime                 //string 回报时间            
                , EntrustMargin = rsp.EntrustMargin               //double 委托保证金          
                , EntrustFare = rsp.EntrustFare                   //double 委托费用            
                , ExchEntrustMargin = rsp.ExchEntrustMargin       //double 交易所委托保证金    
                , CurrEntrustMargin = rsp.CurrEntrustMargin       //double  
                , CurrEntrustFare = rsp.CurrEntrustFare           //double  
                , CurrExchEntrustMargin = rsp.CurrExchEntrustMargin//double 

                , EntrustPrice = rsp.FutuEntrustPrice             //double 委托价格                
                , BusinessBalance = rsp.BusinessBalance           //double 成交金额                
                , EntrustPrice2 = rsp.EntrustPrice2               //double 委托价格二              
                , EntrustAmount = rsp.EntrustAmount               //int 委托数量                   
                , BusinessAmount = rsp.BusinessAmount             //int 成交数量                   
                , WithdrawAmount = rsp.WithdrawAmount             //int 撤单数量                   
                , FexMinVolume = rsp.FexMinVolume                 //int  
                , OperatorNo = rsp.OperatorNo                     //int 操作员代码                 
                , ExchangeType = rsp.ExchangeType                 //string 交易所代码              
                , PtinvestAccount = rsp.PtinvestAccount           //int 交易单元代码              
                                
                , Code = rsp.FutuCode                             //string 合约代码                
                , CodeName = rsp.FutuName                         //string 合约名称                
                , EntrustProp = rsp.EntrustProp                   //char 委托属性                  
                , ConfirmId = rsp.ConfirmId                       //string 标识                    
                , ErrorMessage = rsp.ErrorMessage                 //string 错误信息                
                , OrganProp = rsp.OrganProp                       //char////int 机构属性           
                , DirectNo = rsp.DirectNo                         //char 直接编号                  
                , WeaveType = rsp.WeaveType                       //char 组合类型                  
                , ArbitCode = rsp.ArbitCode                       //string 套利合约代码            
                , SecondCode = rsp.SecondCode                     //string 次级合约代码            
                , SpringPrice = rsp.SpringPrice                   //double 期权行权价              
                , ValidData = rsp.ValidData                       //int 行权（到期）日期       
                , RealMode = rsp.RealMode                         //int 成交方式               
                , ErrorNo = rsp.ErrorNo                           //int 错误代码               
                , ErrorInfo = rsp.ErrorInfo                       //string 错误信息            
                , RequestID = rsp.RequestID                       //int  
                , EntrustReference = rsp.PtEntrustReference                           //string [CSharp]  EntrustReference 字段废弃，改用PtEntrustReference字段
                , SessionNo = rsp.SessionNo                       //int session_no   
                , SerialNo = rsp.EntrustSerialNo                  //int 委托序号     
                , CombiNo = rsp.CombiNo                           //int combi_no     
                , FuturesAccount = rsp.FuturesAccount             //int futures_account  
                , ReportId = rsp.ReportId                         //int 申报次数  
                , FirmId = rsp.FirmId                             //string 会员代码  
                , ClientGroup = rsp.ClientGroup                   //string 投资者分组
                , AmountPerHand = rsp.AmountPerHand               //int 合约乘数      
                , EntrustOccasion = rsp.EntrustOccasion           //char 委托场合 
                , PositionStr = rsp.PositionStr                   //string 持仓字符串
                , DeltaEntrustFare = rsp.DeltaEntrustFare         //double 委托变动手续费     
                , DeltaEntrustMargin = rsp.DeltaEntrustMargin     //double 委托变动交易保证金 
                , DeltaEntrustPremium = rsp.DeltaEntrustPremium   //double 委托变动权利金     

                , WithdrawReference = rsp.WithdrawReference       //[CSharp]  WithdrawReference 字段废弃，改用WithdrawReason字段
                , CurrEntrustPremium = rsp.CurrEntrustPremium     //[CSharp]  CurrEntrustPremium 字段废弃，改用DeltaEntrustPremium字段
                , WithdrawReason = (int)rsp.WithdrawReason        //[CSharp] 撤单原因
                , CurrDate=rsp.CurrDate
            };
            return rspOrderRtn;
        }
        /// <summary>
        /// 转换通联成交回报
        /// </summary>
        public static PushTradeRtn TransformUfx(this Prironor.Api.Ufx.Response.UfxPushTradeRtn rsp)
        {
            // A futures trade push is mapped field by field onto the common trade model. Unlike
            // the order mapping, this one assigns properties one statement at a time after
            // construction. Any property left unassigned keeps the default from PushTradeRtn.
            PushTradeRtn rspTradeRtn = new PushTradeRtn();
            rspTradeRtn.TopicName = rsp.TopicName;                             //string         消息主题名
            rspTradeRtn.IssueType = rsp.IssueType;                             //string         对应的发行类型
            rspTradeRtn.InitDate = rsp.InitDate;                               //string         交易日

            rspTradeRtn.BranchNo = rsp.BranchNo;                              //string        机构代码
            // The contract code and name come from the Futu-prefixed source fields and land in the
            // generic Code and CodeName properties. That is the same renaming the futures order
            // mapping uses, so orders and trades for one contract carry matching codes.
            rspTradeRtn.Code = rsp.FutuCode;                                  //string        合约代码
            rspTradeRtn.CodeName = rsp.FutuName;                                  //string        合约名称
            rspTradeRtn.EntrustStatus = rsp.EntrustStatus;                                //char              委托状态
            // Both the cumulative filled total (BusinessAmountTot) and this fill's own quantity
            // (BusinessAmount, copied further down) are carried across. Consumers can therefore
            // tell a single fill from the running total for the order.
            rspTradeRtn.BusinessAmountTot = rsp.BusinessAmountTot;                           //int             成交总量
            rspTradeRtn.EntrustBs = rsp.EntrustBs;                               //char        买卖方向
            rspTradeRtn.HedgeType = rsp.HedgeType;                               //char        投保标志
            rspTradeRtn.FuturesDirection = rsp.FuturesDirection;                     //char        期权方向
            rspTradeRtn.EntrustNo = rsp.EntrustNo;                                 //string          委托号
            rspTradeRtn.BusinessId = rsp.BusinessId;                                //string          成交记录号
            rspTradeRtn.BusinessTime = rsp.BusinessTime;                              //string         成交时间
            rspTradeRtn.CurrDate = rsp.CurrDate;                              //string             成交生成的资金日期,成交当前日期  
            rspTradeRtn.CurrTime = rsp.CurrTime;                                //string           成交当前时间
            // The fill price is read from FutuBusinessPrice and stored under the unprefixed
            // BusinessPrice, the name the securities trade mapping also fills.
            rspTradeRtn.BusinessPrice = rsp.FutuBusinessPrice;                            //double       成交价格
            rspTradeRtn.BusinessFare = rsp.BusinessFare;                               //double         成交费用
            rspTradeRtn.BusinessAmount = rsp.BusinessAmount;                             //int           成交数量
            rspTradeRtn.BusinessMargin = rsp.BusinessMargin;                              //double        成交保证金金额

            // The contract type code comes from FutucodeType. The securities trade mapping fills
            // the same CodeType property from StockType.
            rspTradeRtn.CodeType = rsp.FutucodeType;                           //char        合约交易代码类别    
            rspTradeRtn.SerialNo = rsp.SerialNo;                              //int               流水号
            rspTradeRtn.MoneyType = rsp.MoneyType;                                //string          币种
            rspTradeRtn.BusinessBalance = rsp.BusinessBalance;                            //double       成交金额
            rspTradeRtn.ExchangeType = rsp.ExchangeType;                               //string        交易所代码
            rspTradeRtn.PtinvestAccount = rsp.PtinvestAccount;                             //string             交易单元代码
            rspTradeRtn.OperatorNo = rsp.OperatorNo;                              //string            操作员代码

            rspTradeRtn.OrganProp = rsp.OrganProp;                            //char              /整数型机构属性         
            rspTradeRtn.ErrorNo = rsp.ErrorNo;                                //int               错误代码               
            rspTradeRtn.ErrorInfo = rsp.ErrorInfo;                              //string        错误信息
            rspTradeRtn.RequestID = rsp.RequestID;                                //int               请求序号   
            rspTradeRtn.EntrustReference = rsp.PtEntrustReference;                            // string  [CSharp]  EntrustReference 字段废弃，改用PtEntrustReference字段
            rspTradeRtn.BusinessSerialNo = rsp.BusinessSerialNo;                           //int          成交序号   
            rspTradeRtn.SessionNo = rsp.SessionNo;                              //int              session_no  
            rspTradeRtn.EntrustSerialNo = rsp.EntrustSerialNo;                            //int          委托序号    
            rspTradeRtn.CombiNo = rsp.CombiNo;                                 //int             combi_no        
            rspTradeRtn.FuturesAccount = rsp.FuturesAccount;                             //int           futures_account 
            rspTradeRtn.ReportId =  rsp.ReportId;                          //int               申报次数
            rspTradeRtn.FirmId = rsp.FirmId;                            //string          会员代码
            rspTradeRtn.ConfirmId = rsp.ConfirmId;                          //string            标识
            rspTradeRtn.EntrustOccasion = rsp.EntrustOccasion;                        //char     委托场合
            rspTradeRtn.EntrustProp = rsp.EntrustProp;                            //char         委托属性
            rspTradeRtn.ArbitCode = rsp.ArbitCode;                           //string           套利合约代码
            rspTradeRtn.PositionStr = rsp.PositionStr;                            //string           持仓字符串
            rspTradeRtn.ClientGroup = rsp.ClientGroup;                            //string           投资者分组

            // These order-side quantities and prices are copied onto the trade record, so a trade
            // push also carries the entrust amount, withdrawn amount and entrust price of the
            // order it belongs to.
            rspTradeRtn.EntrustAmount = rsp.EntrustAmount;                             //int           委托数量
            rspTradeRtn.WithdrawAmount = rsp.WithdrawAmount;                            //int           撤单数量
            // The first entrust price is renamed from FutuEntrustPrice to EntrustPrice, while the
            // second keeps its prefixed name FutuEntrustPrice2 on the target. Code that reads both
            // prices has to use the two different naming styles.
            rspTradeRtn.EntrustPrice = rsp.FutuEntrustPrice;                           //double        委托价格
            rspTradeRtn.BatchNo = rsp.BatchNo;                                //int             批次号
            rspTradeRtn.EntrustType = rsp.EntrustType;                               //char             委托类型
            rspTradeRtn.AmountPerHand = rsp.AmountPerHand;                             //int           合约乘数
            rspTradeRtn.ForcedropReason = rsp.ForcedropReason;                           //char         强制平仓原因
            rspTradeRtn.FutuEntrustPrice2 = rsp.FutuEntrustPrice2;                          //double        委托价格二

            // The delta fields are copied one to one. Nothing is summed or recomputed here, so
            // each value is the change reported by this single push.
            rspTradeRtn.DeltaEntrustFare = rsp.DeltaEntrustFare;                         //double      委托变动手续费
            rspTradeRtn.DeltaBusinessFare = rsp.DeltaBusinessFare;                           //double           成交变化手续费
            rspTradeRtn.DeltaEntrustMargin = rsp.DeltaEntrustMargin;                       //double       委托变动交易保证金
            rspTradeRtn.DeltaHoldMargin = rsp.DeltaHoldMargin;                           //double             成交变动交易保证金
            rspTradeRtn.DeltaEntrustPremium = rsp.DeltaEntrustPremium;                        //double      委托变动权利金
            rspTradeRtn.DeltaPremium = rsp.DeltaPremium;                               //double             成交变动权利金
            rspTradeRtn.DeltaDropIncome = rsp.DeltaDropIncome;                           //double            成交变动平仓平稳
            rspTradeRtn.DeltaDropIncomeFloat = rsp.DeltaDropIncomeFloat;                        //double     成交变动平仓浮盈
            rspTradeRtn.CurrDate = rsp.CurrDate;         //当前日期
            return rspTradeRtn;
        }
        //证券异步委托回报
        public static PushOrderRtn TransformUfx(this Prironor.Api.Ufx.Response.Push23 rsp)
        {

            // A securities order push is mapped onto the same PushOrderRtn used for futures.
            // FuturesDirection is fixed to the null character and HedgeType to '-', because this
            // record supplies neither. EntrustTime and ReportTime are both taken from the source's
            // ReportTime. ConfirmId is the string form of ReportNo, which is also copied as-is to
            // ReportNo, so one source value feeds two targets. Properties such as Batch_no,
            // Pt_session_no and Combi_no use the target's underscore names here, not the names the
            // futures mapping sets.
            return new PushOrderRtn()
            {
                TopicNmae = rsp.TopicNmae, IssueType = rsp.IssueType, InitDate = rsp.InitDate, AlgoOrdid = rsp.AlgoOrdid, BranchNo = rsp.BranchNo, OperatorNo = rsp.OperatorNo, Code = rsp.StockCode, EntrustBs = rsp.EntrustBs,
                FuturesDirection = '\0', HedgeType = '-', EntrustStatus = rsp.EntrustStatus, EntrustNo = rsp.EntrustNo, SchemeNo = rsp.SchemeNo, SchemedetailNo = rsp.SchemedetailNo, DirectNo = rsp.DirectNo, EntrustAmount = rsp.EntrustAmount, EntrustPrice = rsp.EntrustPrice,
                EntrustType = rsp.EntrustType, BusinessAmount = rsp.BusinessAmount, BusinessPrice = rsp.BusinessPrice, WithdrawAmount = rsp.WithdrawAmount, ExchangeType = rsp.ExchangeType, EntrustTime = rsp.ReportTime, ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo,
                ReportTime = rsp.ReportTime, RequestID = rsp.RequestID, Batch_no = rsp.Batch_no, EntrustReference = rsp.Pt_entrust_reference, Pt_session_no = rsp.Pt_session_no, Entrust_serial_no = rsp.Entrust_serial_no, Combi_no = rsp.Combi_no,
                ReportAccount = rsp.ReportAccount, ReportNo = rsp.ReportNo, ConfirmId = rsp.ReportNo.ToString()
            };
        }
        //证券异步成交回报
        public static PushTradeRtn TransformUfx(this Prironor.Api.Ufx.Response.Push12 rsp)
        {
            // A securities trade push is mapped onto the common trade model, so futures and
            // securities fills reach consumers in one shape. Stock-prefixed source fields fill the
            // generic Code, CodeName and CodeType properties.
            PushTradeRtn rspTradeRtn = new PushTradeRtn();

            rspTradeRtn.TopicName = rsp.TopicName;    //string 消息主题名
            rspTradeRtn.IssueType = rsp.IssueType;                                            //[CSharp]  发行类型（单发类型）
            rspTradeRtn.InitDate = rsp.InitDate;                                    //[CSharp]  交易日
            rspTradeRtn.BranchNo = rsp.BranchNo;                                               //[CSharp]  机构代码
            rspTradeRtn.OperatorNo = rsp.OperatorNo;                                             //[CSharp]  操作员代码
            rspTradeRtn.RealType = rsp.RealType;                                              //[CSharp]  成交类型
            rspTradeRtn.RealStatus = rsp.RealStatus;                                          //[CSharp]  成交状态
            rspTradeRtn.ExchangeType = rsp.ExchangeType;                                         //[CSharp]  交易所代码
            rspTradeRtn.Code = rsp.StockCode;                                                 //[CSharp]  股票代码
            // This first value for CodeName is overwritten a few lines below by rsp.CodeName. The
            // record ends up with the source's CodeName, not StockName.
            rspTradeRtn.CodeName = rsp.StockName;                                           //[CSharp]  股票名称
            rspTradeRtn.CodeType = rsp.StockType;                                             //[CSharp]  证券类别
            rspTradeRtn.EntrustBs = rsp.EntrustBs;                                            //[CSharp]  买卖方向
            // These two fixed values match the ones the securities order mapping uses, so
            // securities orders and trades agree on FuturesDirection and HedgeType.
            rspTradeRtn.FuturesDirection = '\0';                                           //[CSharp]  合约交易代码类别
            rspTradeRtn.HedgeType = '-';                                           //[CSharp]  投保标志
            rspTradeRtn.EntrustStatus = rsp.EntrustStatus;                                    //[CSharp]  委托状态
            rspTradeRtn.EntrustNo = rsp.EntrustNo;                                            //[CSharp]  委托号
            rspTradeRtn.BusinessNo = rsp.BusinessNo;                                           //[CSharp]  合同序号
            rspTradeRtn.BusinessId = rsp.BusinessId;                                           //[CSharp]  成交编号
            rspTradeRtn.BusinessAmount = rsp.BusinessAmount;                                        //[CSharp]  成交数量
            rspTradeRtn.BusinessPrice = rsp.BusinessPrice;                                       //[CSharp]  成交价格
            rspTradeRtn.BusinessBalance = rsp.BusinessBalance;                                     //[CSharp]  成交金额
            rspTradeRtn.BusinessTime = rsp.BusinessTime;                                          //[CSharp]  成交时间
            rspTradeRtn.EntrustAmount = rsp.EntrustAmount;                                        //[CSharp]  委托数量
            rspTradeRtn.EntrustPrice = rsp.EntrustPrice;                                         //[CSharp]  委托价格
            rspTradeRtn.EntrustType = rsp.EntrustType;                                          //[CSharp]  委托类型
            rspTradeRtn.EntrustProp = rsp.EntrustProp;                                          //[CSharp]  委托属性
            rspTradeRtn.OfFlag = rsp.OfFlag;                                               //[CSharp]  开平仓标志
            // This later assignment decides the final CodeName for the securities trade record.
            rspTradeRtn.CodeName = rsp.CodeName;                                            //[CSharp]  证券名称
            rspTradeRtn.ErrorNo = rsp.ErrorNo;                                               //[CSharp]  错误代码
            rspTradeRtn.ErrorInfo = rsp.ErrorInfo;                                             //[CSharp]  错误信息
            rspTradeRtn.RequestID = rsp.RequestID;                                              //[CSharp]  请求序号
            rspTradeRtn.BatchNo = rsp.BatchNo;                                                //[CSharp]  批次号
            rspTradeRtn.EntrustReference = rsp.PtEntrustReference;                                 //string [CSharp]  EntrustReference 字段废弃，改用PtEntrustReference字段
            // The session number comes from PtSessionNo and is stored under SessionNo. The futures
            // trade mapping fills SessionNo from a field with that same name.
            rspTradeRtn.SessionNo = rsp.PtSessionNo;                                             //[CSharp]  session_no
            rspTradeRtn.EntrustSerialNo = rsp.EntrustSerialNo;                                       //[CSharp]  委托序号
            rspTradeRtn.BusinessSerialNo = rsp.BusinessSerialNo;                                     //[CSharp]  成交序号
            rspTradeRtn.CombiNo = rsp.CombiNo;                                                //[CSharp]  combi_no
            // These securities-only fields (report seat, number and account, record number, report
            // direction, extern code, order ids, clear balance) have no counterpart in the futures
            // trade mapping. Futures trade records keep their default values for them.
            rspTradeRtn.ReportSeat = rsp.ReportSeat;                                           //[CSharp]  申报席位
            rspTradeRtn.ReportNo = rsp.ReportNo;                                             //[CSharp]  申报序号
            rspTradeRtn.ReportAccount = rsp.ReportAccount;                                         //[CSharp]  股东代码
            rspTradeRtn.RecordNo = rsp.RecordNo;                                              //[CSharp]  记录号
            rspTradeRtn.ReportBs = rsp.ReportBs;                                              //[CSharp]  委托方向
            rspTradeRtn.ExternCode = rsp.ExternCode;                                            //[CSharp]  扩展代码
            rspTradeRtn.ReportTime = rsp.ReportTime;                                           //[CSharp]  委托时间
            rspTradeRtn.OrderId = rsp.OrderId;                                               //[CSharp]  合同编号
            rspTradeRtn.OrigOrderId = rsp.OrigOrderId;                                          //[CSharp]  原合同编号
            rspTradeRtn.ClearBalance = rsp.ClearBalance;                                       //[CSharp]  清算金额
            rspTradeRtn.ErrorMessage = rsp.ErrorMessage;                                         //[CSharp]  错误信息
            return rspTradeRtn;
        }     
        /// <summary>
        /// 转换衍生品合约信息为行情基本信息
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns></returns>
        public static Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot FutuCodeInfoToHQCode(Prironor.Api.Ufx.Response.Rsp330851 ptr)
        {
           // A derivatives contract-information row becomes a quote snapshot record. Limits and
           // contract size are copied directly, and a zero minimum limit quantity is replaced by
           // 1. The exercise and delivery dates are mapped from expiry, strike and delivery
           // fields. Underlying information is filled only for the option and futures product
           // types, and BusiType is always Future.
           Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot code = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
           code.Code = ptr.FutuCode;
           code.CodeName = ptr.FutuName;
           code.HqTypeCode = ptr.FutucodeType;
           code.ExchangeType = ptr.ExchangeType;
           // TickSize and PriceStep both receive FutuPriceStep unscaled. SecuCodeInfoToHQCode, by
           // contrast, divides the step by 1000.
           code.TickSize  = ptr.FutuPriceStep;
           code.MaxMarketAmount = ptr.MaxMarketAmount;
           code.MinMarketAmount = ptr.MinMarketAmount;
           code.MaxLimitedAmount = ptr.MaxLimitedAmount;
           // A zero minimum limit-order quantity is turned into 1, so consumers never see zero as
           // the minimum lot. For example, 0 becomes 1 and 5 stays 5. Only exact zero is replaced,
           // so negative values pass through.
           code.MinLimitedAmount =ptr.MinLimitedAmount==0 ? 1: ptr.MinLimitedAmount;
           code.ContractUnit = ptr.AmountPerHand;
           code.PriceStep = ptr.FutuPriceStep;
           // ExeDate and ExeEndDate both come from ExpireDate, and ExeBeginDate comes from
           // StrikeDate, so the exercise window runs from the strike date to expiry.
           code.ExeDate = ptr.ExpireDate;
           code.ExeBeginDate = ptr.StrikeDate;
           code.ExeEndDate = ptr.ExpireDate;
           code.StartDeliverDate = ptr.StartDeliverDate;
           code.EndDeliverDate = ptr.EndDeliverDate;
           code.ReportFlag = ptr.ReportFlag;            //期货、期权、金融期权会有涨跌停板为上报盘价
           code.ProductType = ptr.FutuProductType;
           // For options, the underlying code and strike price are filled. UnderlyingCodeName gets
           // the same value as UnderlyingCode, because this record supplies no separate underlying
           // name.
           if (code.ProductType=='2')//期权
           {
               code.UnderlyingCode = ptr.UnderlyingCode;
               code.UnderlyingCodeName = ptr.UnderlyingCode;
               code.ExePrice = ptr.FoptStrikePrice;
           }
           // For futures, a non-blank UnderlyingCode is used as-is. Otherwise the contract code is
           // used, cut at the first "TAS" if one occurs. For example, "ABTAS1" gives IndexOf 2 and
           // Substring(0, 2) = "AB", and "AB01" stays "AB01". A code that starts with "TAS" yields
           // an empty underlying. When the underlying is blank, FutuCode must be non-null, since
           // IndexOf is called on it.
           if (code.ProductType == '8') //期货
           {
               code.UnderlyingCode = string.IsNullOrWhiteSpace(ptr.UnderlyingCode) ?
                    (ptr.FutuCode.IndexOf("TAS") >= 0 ? ptr.FutuCode.Substring(0, ptr.FutuCode.IndexOf("TAS")) : ptr.FutuCode) : ptr.UnderlyingCode;
           }
           // OptionsType is copied for every product type, not only for options. The two VELMENIA
           // overloads set it only inside the option branch.
           code.OptionsType = ptr.FoptType;
           // BusiType is Future for every row, whatever ProductType is. For product types other
           // than '2' and '8', UnderlyingCode stays at its default.
           code.BusiType = BusiType.Future;
           return code;
        }
        /// <summary>
        /// 转换舟基本信息为行情代码
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns></returns>
        public static Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot FutuCodeInfoToHQCode(Prironor.Api.Ufx.VELMENIA.Response.Rsp8106011 ptr)
        {
            // This is the same mapping for the VELMENIA 8106011 record. The product type comes from
            // ProductType instead of FutuProductType. No exercise start date, ReportFlag or
            // zero-quantity default is set.
            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot code = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
            // Field names match the 330851 record, so these copies mirror that overload line for
            // line.
            code.Code = ptr.FutuCode;
            code.CodeName = ptr.FutuName;
            code.HqTypeCode = ptr.FutucodeType;
            code.ExchangeType = ptr.ExchangeType;
            code.TickSize = ptr.FutuPriceStep;
            code.MaxMarketAmount = ptr.MaxMarketAmount;
            code.MinMarketAmount = ptr.MinMarketAmount;
            code.MaxLimitedAmount = ptr.MaxLimitedAmount;
            // MinLimitedAmount is copied raw here, so a zero in the source stays zero in the
            // snapshot.
            code.MinLimitedAmount = ptr.MinLimitedAmount;
            code.ContractUnit = ptr.AmountPerHand;
            code.PriceStep = ptr.FutuPriceStep;
            code.ExeEndDate = ptr.ExpireDate;
            code.ExeDate = ptr.ExpireDate;
            code.StartDeliverDate = ptr.StartDeliverDate;
            code.EndDeliverDate = ptr.EndDeliverDate;
            code.ProductType = ptr.ProductType;
            code.BusiType = BusiType.Future;
            // OptionsType is set only inside this option branch. For other product types it keeps
            // the snapshot's default value.
            if (code.ProductType == '2')//期权
            {
                code.UnderlyingCode = ptr.UnderlyingCode;
                code.UnderlyingCodeName = ptr.UnderlyingCode;
                code.ExePrice = ptr.FoptStrikePrice;
                code.OptionsType = ptr.FoptType;
            }
            if (code.ProductType == '8') //期货
            {
                // Like the 330851 overload, this uses the source UnderlyingCode when it has text.
                // Otherwise it falls back to the contract code, cut at the first "TAS". For
                // example, "ABTAS1" gives "AB".
                code.UnderlyingCode = string.IsNullOrWhiteSpace(ptr.UnderlyingCode) ?
                     (ptr.FutuCode.IndexOf("TAS") >= 0 ? ptr.FutuCode.Substring(0, ptr.FutuCode.IndexOf("TAS")) : ptr.FutuCode) : ptr.UnderlyingCode;
            }
            
            return code;
        }
        /// <summary>
        /// 转换衍生品合约信息为行情基本信息
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns></returns>
        public static Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot FutuCodeInfoToHQCode(Prironor.Api.Ufx.VELMENIA.Response.Rsp8020019 ptr)
        {
            // This is the same mapping for the VELMENIA 8020019 record. It takes the product type from
            // FutuProductType and otherwise matches the 8106011 overload.
            Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot code = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
            // Everything except the product-type source field is copied exactly as in the 8106011
            // overload, so a change to one mapping usually needs the same change in the other two.
            code.Code = ptr.FutuCode;
            code.CodeName = ptr.FutuName;
            code.HqTypeCode = ptr.FutucodeType;
            code.ExchangeType = ptr.ExchangeType;
            code.TickSize = ptr.FutuPriceStep;
            code.MaxMarketAmount = ptr.MaxMarketAmount;
            code.MinMarketAmount = ptr.MinMarketAmount;
            code.MaxLimitedAmount = ptr.MaxLimitedAmount;
            // As in the 8106011 overload, a zero minimum limit quantity is kept as zero here. Only
            // the 330851 overload replaces zero with 1.
            code.MinLimitedAmount = ptr.MinLimitedAmount;
            code.ContractUnit = ptr.AmountPerHand;
            code.PriceStep = ptr.FutuPriceStep;
            code.ExeEndDate = ptr.ExpireDate;
            code.ExeDate = ptr.ExpireDate;
            code.StartDeliverDate = ptr.StartDeliverDate;
            code.EndDeliverDate = ptr.EndDeliverDate;
            code.ProductType = ptr.FutuProductType;
            code.BusiType = BusiType.Future;
            if (code.ProductType == '2')//期权
            {
                code.UnderlyingCode = ptr.UnderlyingCode;
                code.UnderlyingCodeName = ptr.UnderlyingCode;
                code.ExePrice = ptr.FoptStrikePrice;
                // Options type and strike price are filled only in this option branch. A futures
                // row keeps the snapshot defaults for both.
                code.OptionsType = ptr.FoptType;
            }
            if (code.ProductType == '8') //期货
            {
                // The futures underlying code follows the same rule as the other two overloads: a
                // non-blank source value wins, otherwise the contract code is cut at the first
                // "TAS".
                code.UnderlyingCode = string.IsNullOrWhiteSpace(ptr.UnderlyingCode) ?
                     (ptr.FutuCode.IndexOf("TAS") >= 0 ? ptr.FutuCode.Substring(0, ptr.FutuCode.IndexOf("TAS")) : ptr.FutuCode) : ptr.UnderlyingCode;
            }
            return code;
        }
        /// <summary>
        /// 转换证券基本信息为行情代码
        /// </summary>
        public static Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot SecuCodeInfoToHQCode(Prironor.Api.Ufx.Response.Rsp330300 ptr)
        {
            // A securities basic-info row becomes a quote snapshot. The price step is divided by
            // 1000d, a double, so integer steps are not truncated: a step of 10 gives 0.01 for
            // both TickSize and PriceStep. The up and down price limits are copied without
            // scaling. ProductType is fixed to '6', MinLimitedAmount to 100 and BusiType to
            // BondSZ_A for every row, whatever its ExchangeType. ContractUnit comes from StoreUnit
            // and SharesPerHand from BuyUnit.
            return new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot
            {
                Code = ptr.StockCode, CodeName = ptr.StockName, ExchangeType = ptr.ExchangeType, HqTypeCode = ptr.StockType, TickSize = ptr.PriceStep / 1000d, PriceStep = ptr.PriceStep / 1000d,
                ContractUnit = ptr.StoreUnit, SharesPerHand = ptr.BuyUnit, ProductType = '6', MinLimitedAmount = 100, BusiType = BusiType.BondSZ_A,UpPx=ptr.UpPrice,DownPx=ptr.DownPrice
            };
        }
        #endregion

    }
}
