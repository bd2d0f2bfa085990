/*
 * Holds one row of a market snapshot query: a security's prices, volumes, limits and option
 * attributes as plain properties, plus two lists of price levels for the buy and sell sides.
 * Nothing in these classes reads, checks or computes data; whatever code fills them sets each
 * property and appends UfxFiveRangeHQ entries to BidGrd and OfferGrp. The numeric types differ
 * from field to field, so the chosen type decides the range and sign each value can carry.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
//    1，应答返回码错误描述，error_info，struct
//2，代码HTSCSecurityID，string
//3，最新价LastPx，double
//4，买一价BuyPrice，double
//4，卖一价SalePrice，double
//6，昨收盘PreClosePx，double
//7，开盘价OpenPx，double
//8，最高价HighPx，double
//9，最低价LowPx，double
//10，涨停板价UpPx，double
//11，跌停板价DownPx，double
//12，交易状态TradeStatus，string
//13，委托比率EntrustRate，double
//14，成交笔数BusinessCount，int
//15，总成交数量BusinessAmount，double
//16，总成交金额BusinessBalance，double
//17，当前成交量LastAmount，double
//18，成交编号BusinessId，double
//19，委买总手TotalOfferqty，double
//20，委买总金额TotalOfferTurnover，double
//21，委卖总手TotalBidqty，double
//22，委卖总金额TotalBidTurnover，double
//23，期初持仓量HoldAmount，double
//24，每次价格最小变动价位TickSize，double
//25，成分股PriceStep，double
//26，每手股数SharesPerHand，double
//27，合约单位ContractUnit，double
//28，行权方式ExerciseType，char
//29，品种类型ProductType，char
//30，无风险率投资风险高、损失大,但预计利润也高的投资方式WHouseBad，double
//31，昨结算价PrevSettlement，double
//32，权利金Premium，double
//33，前持仓金PrecFunds，double
//34，行情发布时间戳DataTimestamp，double
//35，行权价SoptExePric，double
//36，换手率TurnoverRatio，double
//37，震幅Amplitude，double
//38，当前持仓增减量DeltaHoldAmount，double
//39，成交金额增减量DeltaBusinessScale，double
//40，成交笔数增减量DeltaBusinessAmount，double
//41，总股本TotalShares，double
//42，流通股本CirculationAmount，double
//43，总市值MarketValue，double
//44，流通市值CirculationValue，double
//45，每股收益Eps，double
//46，每股净资产Bps，double
//47，昨日成交量PrevAmount，double
//48，涨速Speed，double
//49，价格涨跌PxChange，double
//50，价格涨跌幅PxChangeRate，double
//51，结算价Settlement，double
//52，收盘价ClosePx，double
//53，当日均价AvgPx，double
//54，加权当日均价WavgPx，double
//55，累计买入成交量BusinessAmountIn，double
//56，累计卖出成交量BusinessAmountOut，double
//57，量比VolRatio，double
//58，证券代码类别CodeType，char
//59，期权买卖类型BuyOrSale，char
//60，期权序列CurrMonth，char
//61，行权价ExePrice，double
//62，标的证券HTSCSecurityID，double
//63，证券名称SecurityName，struct
//64，指令方向PreDelta，int
//65，当前指令方向CurrDelta，int
//最高买入价格，double
//66，委托价格EntrustPrice，double

    public class UfxRspQryHQSnapshot
    {
//        8104030：行情查询快照
//=============== 第四版 返回=========================
//结果集
//应答返回码错误描述(v) error_info
public string CurrMonth { get; set; }
        /// <summary>
        /// Until set, every string property here is null, every numeric one 0 and every char one
        /// '\0', so a field that never arrived cannot be told apart from a real zero by looking at
        /// the value alone.
        /// </summary>
        public string BuyOrSale { get; set; }
        public char ProductType { get; set; }
        public string CodeType { get; set; }
        public double ExePrice { get; set; }
        public double SoptExePric { get; set; }
        public double Eps { get; set; }
        public string ActivityDegree { get; set; }
        public string IntrinsicValue { get; set; }
        public string TimeValue { get; set; }
        public string OriginalExchangeType { get; set; }
        public double TickSize { get; set; }               // 每次价格最小变动价位TickSize
        /// <summary>
        /// Unsigned, so this and DeltaBusinessScale cannot hold a negative change; DeltaHoldAmount
        /// on the next line is a signed long and can.
        /// </summary>
        public ulong DeltaBusinessAmount { get; set; }  //成交笔数增减量DeltaBusinessAmount
        public long DeltaHoldAmount { get; set; }   //成交量增减量
        public ulong DeltaBusinessScale { get; set; }  //成交金额增减量DeltaBusinessScale
        /// <summary>
        /// A uint covers 0 to 4,294,967,295, so any timestamp larger than that does not fit here.
        /// </summary>
        public uint DataTimestamp { get; set; }    //行情发布时间戳DataTimestamp
        public double Amplitude { get; set; }              //震幅Amplitude
        public ulong BusinessAmountIn { get; set; }        //累计买入成交量BusinessAmountIn
        public ulong BusinessAmountOut { get; set; }       //累计卖出成交量BusinessAmountOut
        /// <summary>
        /// CirculationAmount is a signed long while TotalShares on the next line is an unsigned
        /// ulong, so copying a value from one to the other needs an explicit cast.
        /// </summary>
        public long CirculationAmount { get; set; }      //流通股本CirculationAmount
        public ulong TotalShares { get; set; }  //总股本TotalShares
        public long EntrustDiff { get; set; } //委托差额EntrustDiff
        public double Bps { get; set; } //每股净资产Bps
        /// <summary>
        /// Code, CodeName and UnderlyingCode are free-form strings; no format or length is checked
        /// in this class.
        /// </summary>
        public string Code { get; set; }              //   合约代码
        public string CodeName { get; set; }            // 证券名称SecurityNam
        public string UnderlyingCode { get; set; }       //标的证券HTSCSecurityID
        public double PxChangeRate { get; set; }                //价格涨跌幅PxChangeRate
        public double LastPx { get; set; }              //最新价LastPx
        public double BuyPx { get; set; }               //买一价BuyPrice
        public double SalePx { get; set; }              //卖一价SalePrice
        /// <summary>
        /// LastAmount, BuyAmount and SaleAmount are double, so fractional volumes can be held here,
        /// unlike the long and uint counts elsewhere in the class.
        /// </summary>
        public double LastAmount { get; set; }          //当前成交量LastAmount
        public double Speed { get; set; }                //涨速Speed
        public double BuyAmount { get; set; }            // 买量
        public double SaleAmount { get; set; }           // 卖量
        public double PxChange { get; set; }             //价格涨跌PxChange
        public double BusinessAmount { get; set; }       //总成交数量BusinessAmount
        public double BusinessBalance { get; set; }      //总成交金额BusinessBalance
        /// <summary>
        /// Stored as a long whole count, while the neighbouring traded volumes are double and may
        /// carry fractions.
        /// </summary>
        public long HoldAmount { get; set; }        //期初持仓量HoldAmount
        public double WHouseBad { get; set; }            // 无风险率投资风险高、损失大,但预计利润也高的投资方式WHouseBad
        public double PrevSettlement { get; set; }       //昨结算价PrevSettlement
        public double Premium { get; set; }              //权利金Premium
        public double PrecFunds { get; set; }            //前持仓金PrecFunds
        public double TurnoverRatio { get; set; }        //换手率TurnoverRatio
        public double OpenPx { get; set; }               //开盘价OpenPx
        public double HighPx { get; set; }               //最高价HighPx
        public double LowPx { get; set; }                //最低价LowPx
        public double PreClosePx { get; set; }               //昨收盘PreClosePx
        public double VolRatio { get; set; }              //量比VolRatio
        public string LastAndOpenPx { get; set; }        //          //最新价、开盘价 有问题
        public string ExchangeType { get; set; }         //合约交易所代码
        public string MicAbbr { get; set; }            // 交易码
        public string FinanceName { get; set; }         //金融品种名称
        //合约质量信息
        public byte HqLevel { get; set; }                //合约质量信息
        //合约类型
        public string HqTypeCode { get; set; }
        //合约状态
        public string TradeStatus { get; set; }               //交易状态TradeStatus
        public double ClosePx { get; set; }                    //收盘价ClosePx
        public double AvgPx { get; set; }                    //当日均价AvgPx
        public double WavgPx { get; set; }                     // 加权当日均价WavgPx
        /// <summary>
        /// Unsigned count of trades, so it is never negative.
        /// </summary>
        public uint BusinessCount { get; set; }                    //成交笔数BusinessCount
        public double UpPx { get; set; }                     //涨停板价UpPx
        public double DownPx { get; set; }                    //跌停板价DownPx
        public double EntrustRate { get; set; }                  //委托比率EntrustRate
        public int TradeSection { get; set; }                 //交易节段
        /// <summary>
        /// MarketValue, CirculationValue and PrevAmount are long, so they hold whole numbers only;
        /// a value such as 1234.56 cannot be stored here as it is.
        /// </summary>
        public long MarketValue { get; set; }                 //总市值MarketValue
        public long CirculationValue { get; set; }            //流通市值CirculationValue
        public long PrevAmount { get; set; }                  //昨日成交量PrevAmount
        public long AmountDelta { get; set; }             //涨速Speed
        public double Settlement { get; set; }                //结算价Settlement
        public double PriceStep { get; set; }                // 成分股PriceStep
        /// <summary>
        /// Holds one character; left unset it reads as '\0'.
        /// </summary>
        public char WeaveType { get; set; } //组合编码
        public int DynPbRate { get; set; } //限价幅度
        /// <summary>
        /// SharesPerHand is a signed int and ContractUnit an unsigned uint, so only ContractUnit
        /// rules out negative values.
        /// </summary>
        public int SharesPerHand { get; set; }             //每手股数SharesPerHand
        public uint ContractUnit { get; set; }                  //合约单位ContractUnit
        public string ExerciseType { get; set; }                 //行权方式ExerciseType
        /// <summary>
        /// Order-book totals for both sides are long whole numbers, so the turnover amounts here
        /// carry no fractional part.
        /// </summary>
        public long TotalOfferqty { get; set; }               // 委买总手TotalOfferqty
        public long TotalBidqty { get; set; }                //委卖总手TotalBidqty
        public long TotalOfferTurnover { get; set; }            //委买总金额TotalOfferTurnover
        public long TotalBidTurnover { get; set; }            //委卖总金额TotalBidTurnover
        public uint SubType { get; set; }
        public double PreDelta { get; set; }                    //指令方向PreDelta
        public double CurrDelta { get; set; }                 //当前指令方向CurrDelta
        public int UpdateTime { get; set; } //期权行权日
        public string OpenRestriction { get; set; }//开仓限制
        public char QuoteType { get; set; } //期权标的前收盘价类型标识
        public int OpenInterest { get; set; }//期权剩余日
        public int PreOpenInterest { get; set; } //期权系数
        public double ChangeDirection { get; set; } // 最高买入价格
        /// <summary>
        /// Per-order size limits as int; 0 is also what they read when never set.
        /// </summary>
        public int MaxMarketAmount { get; set; }       //市价单最大下单限制
        public int MaxLimitedAmount { get; set; }         //限价单最大下单限制
        public char CombTye { get; set; }             //组合类型
        public string SpOrArb { get; set; }             //单腿属性
        public char Hedge { get; set; }               //投机套保标志
        public string CombCodeId { get; set; }             //期权合约标号
        public char ReportFlag { get; set; }               //期权报价发布标识

        /// <summary>
        /// Both lists are created with each instance, so they start empty rather than null; as
        /// public fields they can still be replaced or set to null by callers. Nothing here sorts
        /// the levels, so their order is whatever the filling code appends.
        /// </summary>
        public List<UfxFiveRangeHQ> BidGrd = new List<UfxFiveRangeHQ>();
        public List<UfxFiveRangeHQ> OfferGrp = new List<UfxFiveRangeHQ>();
    }

    /// <summary>
    /// One price level of the book: a price together with an order count.
    /// </summary>
    public class UfxFiveRangeHQ
    {
        private ulong _TotalEntrustAmount;
        public double EntrustPx { get; set; }
        /// <summary>
        /// Unsigned, so a level's count is never negative.
        /// </summary>
        public uint EntrustCount { get; set; }
    }
}
