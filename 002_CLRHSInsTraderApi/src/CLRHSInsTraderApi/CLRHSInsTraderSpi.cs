#pragma warning disable 1591 // XML 注释

using System.Runtime.InteropServices;

namespace CLRHSInsTraderApi
{
    #region  CLR  封装版
    /// <summary>
    /// Mirrors a native market-data record field by field. Module1.OnRspQryDepthMarketData reads it
    /// through a pointer, so no marshaler runs, and the declared order, types and buffer lengths
    /// alone decide each field's offset. Inserting, removing or reordering a field, or changing a
    /// buffer length, shifts every later field, and reads then return bytes from the wrong place.
    /// Padding between an int and a following double comes from the default sequential packing
    /// rules, so field types must match the native ones exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CHSInsDepthMarketDataField
    {
        public int TradingDay;      // 交易日
        /// <summary>
        /// InstrumentID is an inline fixed buffer of 81 sbytes rather than a reference, which keeps
        /// the struct unmanaged and lets code address it by pointer. Module1 passes the buffer's
        /// address to CCLRTools.PtrCharToString to get a string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 81, ArraySubType = UnmanagedType.I1)]
        public unsafe fixed sbyte InstrumentID[81];      // 合约代码
        /// <summary>
        /// ExchangeID is an inline 5-sbyte buffer; its length takes part in the offset of every
        /// field after it, so it must equal the native declaration.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.I1)]
        public unsafe fixed sbyte ExchangeID[5];       // 交易所代码
        public double LastPrice;       // 最新价
        public double PreSettlementPrice;  // 上次结算价
        public double PreClosePrice;       // 昨收盘
        public double OpenPrice;       // 今开盘
        public double HighestPrice;        // 最高价
        public double LowestPrice;         // 最低价
        public int TradeVolume;     // 数量                                                  
        public double TradeBalance;        // 成交金额    
        public int OpenInterest;    // 持仓量                                                     
        public double ClosePrice;      // 今收盘   
        public double SettlementPrice;     // 本次结算价
        public double UpperLimitPrice;     // 涨停板价
        public double LowerLimitPrice;     // 跌停板价
        public double PreDelta;        // 昨虚实度
        public double CurrDelta;        // 现虚实度
        public int UpdateTime;      // 最后修改时间                                                     
        public double BidPrice1;
        public int BidVolume1;
        public double AskPrice1;
        public int AskVolume1;
        public double BidPrice2;
        public int BidVolume2;
        public double AskPrice2;
        public int AskVolume2;
        public double BidPrice3;
        public int BidVolume3;
        public double AskPrice3;
        public int AskVolume3;
        public double BidPrice4;
        public int BidVolume4;
        public double AskPrice4;
        public int AskVolume4;
        public double BidPrice5;
        public int BidVolume5;
        public double AskPrice5;
        public int AskVolume5;
        public double AveragePrice;
        public int PreOpenInterest;
        /// <summary>
        /// InstrumentTradeStatus is a single sbyte code that the handler copies as a number, not
        /// converted to text.
        /// </summary>
        public sbyte InstrumentTradeStatus;
        /// <summary>
        /// OpenRestriction is the third inline char buffer, 67 sbytes long, and the handler
        /// converts it to a string like InstrumentID and ExchangeID.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 67, ArraySubType = UnmanagedType.I1)]
        public unsafe fixed sbyte OpenRestriction[67];
        public double IOPV;
        public double AuctionPrice;
        public int SendingTime; /// < 本级时间
    };

    /// <summary>
    /// Managed copy of CHSInsDepthMarketDataField with the same field names. The three char buffers
    /// become strings, and every other field keeps its native type so the handler can assign it
    /// straight across. Because this is a class, the handler can pass null when the native pointer
    /// is null.
    /// </summary>
    public class CSHSInsDepthMarketDataField
    {
        public int TradingDay;      // 交易日                                                        |
        public string InstrumentID;     // 合约代码
        public string ExchangeID;     // 交易所代码
        public double LastPrice;       // 最新价     
        public double PreSettlementPrice;  // 上次结算价
        public double PreClosePrice;       // 昨收盘
        public double OpenPrice;       // 今开盘
        public double HighestPrice;        // 最高价
        public double LowestPrice;         // 最低价
        public int TradeVolume;     // 数量                                                  
        public double TradeBalance;        // 成交金额    
        public int OpenInterest;    // 持仓量                                                     
        public double ClosePrice;      // 今收盘   
        public double SettlementPrice;     // 本次结算价
        public double UpperLimitPrice;     // 涨停板价
        public double LowerLimitPrice;     // 跌停板价
        public double PreDelta;        // 昨虚实度
        public double CurrDelta;        // 现虚实度
        public int UpdateTime;      // 最后修改时间                                                     
        public double BidPrice1;
        public int BidVolume1;
        public double AskPrice1;
        public int AskVolume1;
        public double BidPrice2;
        public int BidVolume2;
        public double AskPrice2;
        public int AskVolume2;
        public double BidPrice3;
        public int BidVolume3;
        public double AskPrice3;
        public int AskVolume3;
        public double BidPrice4;
        public int BidVolume4;
        public double AskPrice4;
        public int AskVolume4;
        public double BidPrice5;
        public int BidVolume5;
        public double AskPrice5;
        public int AskVolume5;
        public double AveragePrice;                     //当日均价
        public int PreOpenInterest;                  //昨持仓量
        public sbyte InstrumentTradeStatus;            //合约交易状态    
        public string OpenRestriction;                  //限制开仓
        public double IOPV;                             /// ETF单位资产净值估值
        public double AuctionPrice;                     /// 匹配价格
        public int SendingTime;   /// <本级时间
        /// <summary>
        /// Leaves every field at its default (numbers 0, strings null) until
        /// OnRspQryDepthMarketData assigns them.
        /// </summary>
        public CSHSInsDepthMarketDataField()
        {
        }
    };
    /// <summary>
    /// Holds an exchange query reply; Module1.OnRspQryExchange fills both strings from native char
    /// data through PtrCharToString.
    /// </summary>
    public class  CSHSInsRspQryExchangeField
    {
        public string ExchangeID;                        /// 交易所代码                           |  |6|6|
        public string ExchangeName;                      //交易所名称                           |  |60|60|

    };
    /// <summary>
    /// ExchangeID, ProductID and InstrumentID arrive as strings. InstrumentTradeStatus and
    /// TradingFlag stay single-byte codes, exactly as the native reply holds them.
    /// </summary>
    public class CSHSInsInstrumentStatusField
    {
        public string ExchangeID;                        //交易所代码                           |  |6|6|
        public string ProductID;                         //产品代码                           |  |6|6|
        public string InstrumentID;                      //合约代码                           |  |8|8|
        public sbyte InstrumentTradeStatus;             //合约交易状态                         |  |1|1|
        public sbyte TradingFlag;                             // 是否撮合交易                       

    };
    //
    // 交易所查询应答
    //
    public class CSHSInsRspQryExchangeTimeField
    {
        public string ExchangeID;                        /// 交易所代码
        /// <summary>
        /// CurrTime and DiffTime are plain ints copied without conversion, so they keep whatever
        /// encoding the native reply uses.
        /// </summary>
        public int CurrTime;                             /// 交易所时间                           |  |1|1|
        public int DiffTime;                             /// 异步与同步时间差  

    };
    //
    // 基础商品查询应答
    //
    public class CSHSInsRspQryOptUnderlyField
    {
        public string ExchangeID;                        /// 交易所代码                           |  |8|8| |46|
        public string UnderlyingInstrID;                 // 标的代码                           |  |8|8| |29|
        public string UnderlyingName;                   //  标的名称                           |  |129|129| |1|
        public string UnderlyingType;                    /// 标的类型                           |  |5|5| |59|
        /// <summary>
        /// CurrencyID and UnderlyingStatus are single sbyte codes copied unchanged, while the four
        /// identifiers above them are strings.
        /// </summary>
        public sbyte CurrencyID;                        /// 币种                      |  |3|3| |140|
        public sbyte UnderlyingStatus;                          // 标的状态          
        public double UpperLimitPrice;                      // 最高限价            
        public double LowerLimitPrice;                      // 最低限价           
        public int UnderlyingHighAmount;                      //专属限仓(可做多)     
        public int UnderlyingLowAmount;                      // 专属限仓(可做空)     
        public int BuyUnit;                                   // 专属拆分合并单元     
        public int SellUnit;                                  //专属拆分合并单元   
        public int UnderlyingMarketHighAmount;             // 专属市价限仓(可做多)     
        public int UnderlyingMarketLowAmount;                // 专属市价限仓(可做空)    
        public int MarketBuyUnit;                             //专属市价拆分合并单元  
        public int MarketSellUnit;                           //专属拆分合并单元  
        public int VolumeMultiple;                           // 合约乘数                           |  |2|2|
        public double PriceTick;                               // 最小变动单位
        /// <summary>
        /// MarketDate, DelistDate and UnderlyingValidDate are auto-properties, unlike every other
        /// member of this class. OnRspQryOptUnderly sets them through their setters, and code that
        /// lists only public fields, for example by reflection or field-based serialization, will
        /// not see them.
        /// </summary>
        public int MarketDate  {get; set;}                           //标的上市日               
        public int DelistDate  {get; set;}                           // 标的退市日              
        public  int UnderlyingValidDate  {get; set;}                  /// 标的生效日期          |  |9|9|
        public int UpdateType;                                // 变更类型   
    };
    //
    // 基础证券查询应答
    //
    public class CSHSInsRspQrySecuDepthMarketField
    {
        /// <summary>
        /// Holds a securities market reply with the same five bid/ask levels as
        /// CSHSInsDepthMarketDataField. It has no open interest, limit or settlement prices, and it
        /// names its previous close UnderlyingPreClosePrice.
        /// </summary>
        public string ExchangeID;                        //  标的市场                            |  |8|8| |46|
        public string UnderlyingInstrID;                 /// 标的代码                           |  |8|8| |29|
        public string UnderlyingName;                    //标的名称                           |  |129|129| |1|
        public double LastPrice;                          // 最新价                       
        public double UnderlyingPreClosePrice;             // 昨收盘                   
        public double OpenPrice;                           // 今开盘                   
        public double HighestPrice;                       // 最高价                   
        public double LowestPrice;                        /// 最低价                           |  |9|9| |160|
        public int TradeVolume;                          /// 数量                           |  |4|4| |169|
        public double TradeBalance;                        /// 成交金额                           |  |9|9| |173|
        public double BidPrice1;
        public int BidVolume1;
        public double AskPrice1;
        public int AskVolume1;
        public double BidPrice2;
        public int BidVolume2;
        public double AskPrice2;
        public int AskVolume2;
        public double BidPrice3;
        public int BidVolume3;
        public double AskPrice3;
        public int AskVolume3;
        public double BidPrice4;
        public int BidVolume4;
        public double AskPrice4;
        public int AskVolume4;
        public double BidPrice5;
        public int BidVolume5;
        public double AskPrice5;
        public int AskVolume5;
    };
    //
    // 组合合约可以拆分合并查询应答
    //
    public class CSHSInsRspQryCombActionInstrumentField
    {
        /// <summary>
        /// Direction and SecondDirection are single-byte codes, CombStrategyID is a string and
        /// CombMarginCoeff is an int. OnRspQryCombActionInstrument copies each in its native form.
        /// </summary>
        public string AccountID;                          /// 资金账户                       |1|18|18|
        public string ExchangeID;                         /// 交易所代码                           |  |8|8|
        public string InstrumentID;                       /// 组合合约代码  |   7 |8|8|
        public sbyte Direction;                             /// 拆合操作                           |  |1|1| |105|
        public sbyte SecondDirection;                       /// 拆分合并方向                           |  |1|1| |106|
        public string CombStrategyID;                     /// 组合合约策略类型                      7 |8|8| |107|
        public int CombMarginCoeff;                       /// 组合合约保证金代码                   |
        public int PriorityLevel;                         /// 组合优先级
    }

    //
    // 银期转账交易流水表
    //
    public class CSHSInsRspTransferField
    {
        /// <summary>
        /// Holds a transfer reply. TransferType and CurrencyID are single-byte codes and
        /// OccurBalance is a double copied unchanged; the strings come from native char data.
        /// </summary>
        public string AccountID;                                 /// 资金账户                       |1|18|18|
        public int TransferSerialID;                      /// 流水号                           |  |1|1|
        public string BankID;                                /// 银行编码                           |  |1|1| |0130|
        public sbyte TransferType;                            /// 转账类型                           |  |1|1| |0090|
        public double OccurBalance;                          /// 发生金额                           |  |1|1| |2012|
        public sbyte CurrencyID;                              /// 币种代码                           |  |1|1| |0060|
        public string TransferOccasion;                   /// 转账摘要                      3 |

    };

    // 银期转账交易流水表
    public class CSHSInsTransferField
    {
        /// <summary>
        /// Fuller transfer record than CSHSInsRspTransferField. It adds bank and business names,
        /// the balance after the transfer, status, source, remarks and two int dates, all filled by
        /// OnRspQryTransfer.
        /// </summary>
        public string AccountID;                                 /// 资金账户                       |1|18|18|
        public int TransferSerialID;                          /// 流水号                           |  |1|1|
        public string BankID;                                /// 银行编码                           |  |1|1| |0130|
        public string BankName;                              /// 银行名称 | |64|64| |1 |
        public string BusinessName;                          /// 业务名称 | |72|72| |1 |
        public double OccurBalance;                              /// 发生金额 | |1|1| |2012|
        public double PostBalance;                               /// 余额 | |1|1| |2012 |
        public int TransferTime;                              /// 转账时间 | |1|1| | |
        public sbyte TransferStatus;                              /// 转账是否成功 | |1|1| | |
        public sbyte TransferSource;                              /// 转账渠道标识 | |1|1| |0048|
        public string Remarks;                               /// 备注 | |256|256| | |
        public sbyte CurrencyID;                              /// 币种代码                           |  |1|1| |0060|
        public int OrderSourceDate;                           /// 发起日期 |                               |1|9|9|Date
        public int TradingDay;                          /// 交易日期 | |1|9|9|Date|
        public string TransferOccasion;                   /// 转账摘要                      3 |
    }

    // 查询银行账户余额请求的应答
    //
    public class CSHSInsRspQueryBankBalanceField
    {
        /// <summary>
        /// Bank balance reply that carries only an account string and an int serial number.
        /// </summary>
        public string AccountID;                          /// 资金账户                       |1|12|12|
        public int TransferSerialID;                              /// 流水号                           |  |1|1|
    };

    // 查询银行账户请求的应答
    //
    public class CSHSInsRspQueryBankAccountField
    {
        /// <summary>
        /// Bank account reply in which every member is a string except the one-byte CurrencyID.
        /// </summary>
        public string AccountID;                                 /// 资金账户                       |1|18|18|
        public string BankAccountID;                              /// 客户填的银行帐户                   |
        public string BankID;                                /// 银行编码                           |  |1|1| |0130|
        public string BankName;                              /// 银行名称   64 ||   0130
        public sbyte CurrencyID;                              /// 币种代码                           |  |1|1| |0060|
    };
    //
    // 资金划转应答
    //
    public class CSHSInsRspFundTransField
    {
        /// <summary>
        /// Single-field reply; OnRspFundTrans creates it only when the native pointer is non-null,
        /// otherwise the receiver gets null.
        /// </summary>
        public int FundTransSerialID;                     /// 流水号                           |  |1|1|
    };

    // 查询资金账户交易明细
    public class CSHSInsRspQryFundFlowField
    {
        /// <summary>
        /// Fund flow record. The date and time members are ints, the two balances are doubles, and
        /// BusinessName and Remarks are converted from native char data.
        /// </summary>
        public string AccountID;                                 /// 资金账户                       |1|18|18|
        public int FundSerialID;                          /// 流水号                           |  |1|1|
        public int TradingDay;                          /// 交易日期
        public int CurrDate;                            /// 平仓日期                           |  |1|1|
        public int CurrTime;                            /// 平仓时间                           |  |1|1|
        public string BusinessName;                      /// 业务名称 72 | |72|72| |1 | |
        public double OccurBalance;                     /// 发生金额  | |1|1| |2012|
        public double PostBalance;                       /// 余额 | |1|1| |2012|
        public sbyte CurrencyID;                        /// 币种代码                           |  |1|1| |0060|
        public string Remarks;                           /// 备注                          256 |
    };

    // 客户通知
    public class CSHSInsClientNoticeField
    {
        /// <summary>
        /// MsgBody and MsgTitle are converted to strings by OnRspQryClientNotice; MsgType is a
        /// one-byte code and MsgDate and MsgTime are ints.
        /// </summary>
        public string AccountID;                                 /// 资金账户                       |1|18|18|
        public string MsgBody;                               /// 消息内容                           |  |4000|4000|
        public string MsgTitle;                               /// 推送标题                           |  |256|256|
        public sbyte MsgType;                            /// 推送                           |  |1|1|
        public int MsgDate;                              /// 日期                           |  |1|1|  
        public int MsgTime;                                /// 时间                           |  |1|1|   
    };


    //
    // 查询交易账户风控信息
    //
    public class CSHSInsTradingAccountRiskField
    {
        /// <summary>
        /// Risk reply in which five identifiers and RiskContent are strings, while RiskFlag and
        /// TradingRiskType are single-byte codes.
        /// </summary>
        public string AccountID;                            /// 资金账户                       |1|12|12|
        public string ExchangeID;                           /// 交易所代码                           |  |8|8|
        public string InstrumentID;                        /// 合约代码                       |1|8|8|
        public string ProductID;                            /// 产品代码                       |1|8|8|
        public string TradingRiskID;                        /// 交易风控编码                     |  |1|1|
        public sbyte RiskFlag;                              /// 风控触发标志                      |  |1|1|
        public sbyte TradingRiskType;                       /// 风控类型                      |  |1|1|
        public string RiskContent;                         /// 风控提示内容  | |4000|4000| |1 |
    };

    #endregion

    #region Spi回调

    /// <summary>
    /// Describes a native callback that uses the thiscall convention, so the first argument p
    /// travels as the C++ this pointer and the rest as normal arguments. MarshalAs U1 makes bIsLast
    /// a one-byte bool matching C++ bool instead of the default four-byte Win32 BOOL.
    /// Module1.OnRspQryExchange has exactly this parameter list.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryExchangeCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQryExchangeField* pRspQryExchange, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same thiscall shape as OnRspQryExchangeCallBack; Module1.OnRspQryInstrumentStatus matches
    /// its parameter list.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryInstrumentStatusCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsInstrumentStatusField* pInstrumentStatus, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspQryExchangeTime.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryExchangeTimeCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQryExchangeTimeField* pRspQryExchangeTime, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape for the underlying reply; matches Module1.OnRspQryOptUnderly, which names its
    /// struct parameter pRspQryOptUnderly.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryOptUnderlyCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQryOptUnderlyField* pRspQryOptUndeity, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspQrySecuDepthMarket.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQrySecuDepthMarketCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQrySecuDepthMarketField* pRspQrySecuDepthMarket, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same thiscall shape, taking a CHSInsSecuritiesMarginField pointer as its reply struct.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQrySecuritiesMarginCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsSecuritiesMarginField* pSecuritiesMarginf, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);


    /// <summary>
    /// Same thiscall shape, taking a CHSInsSecuritiesCallField pointer as its reply struct.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQrySecuritiesCallCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsSecuritiesCallField* pSecuritiesCallf, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspQryCombActionInstrument.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryCombActionInstrumentCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQryCombActionInstrumentField* pRspQryCombActionInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspTransfer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspTransferCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspTransferField* pRspTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape, but its struct is CHSInsTransferField, the fuller record; matches
    /// Module1.OnRspQryTransfer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryTransferCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsTransferField* pTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspQueryBankBalance.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQueryBankBalanceCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQueryBankBalanceField* pRspQueryBankBalance, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspQueryBankAccount.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQueryBankAccountCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQueryBankAccountField* pRspQueryBankAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspFundTrans.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspFundTransCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspFundTransField* pRspFundTrans, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    /// <summary>
    /// Same shape; matches Module1.OnRspQryFundFlow.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryFundFlowCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsRspQryFundFlowField* pRspQryFundFlow, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);
    
    /// <summary>
    /// Same shape; matches Module1.OnRspQryClientNotice.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryClientNoticeCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsClientNoticeField* pClientNotice, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);


    /// <summary>
    /// Same shape; matches Module1.OnRspQryTradingAccountRisk.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.ThisCall)]
    internal unsafe delegate void OnRspQryTradingAccountRiskCallBack(CCLRHSInsTraderSpi_impl* p,CHSInsTradingAccountRiskField* pTradingAccountRisk, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast);

    #endregion
}
