namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Quote snapshot with ten depth levels on each side. Depth amounts 1-5 are int and 6-10 are
    /// double, so code that loops over levels must handle both types.
    /// </summary>
    public class CommonMarketInfo
    {

        /// <summary>
        /// 行情源类型
        /// </summary>
        public char HqsrcType;

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType;

        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode;

        /// <summary>
        /// 期权合约简称
        /// </summary>
        public string OptionName;

        /// <summary>
        /// 昨日收盘价
        /// </summary>
        public double ClosePrice;

        /// <summary>
        /// 今日开盘价
        /// </summary>
        public double OpenPrice;

        /// <summary>
        /// 成交额
        /// </summary>
        public double BusinessBalance;

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice;

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice;

        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice;

        /// <summary>
        /// 成交量
        /// </summary>
        public int BusinessAmount;

        /// <summary>
        /// 涨停价
        /// </summary>
        public double UpPrice;

        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownPrice;

        /// <summary>
        /// 买一价
        /// </summary>
        public double BuyPrice1;

        /// <summary>
        /// 买二价
        /// </summary>
        public double BuyPrice2;

        /// <summary>
        /// 买三价
        /// </summary>
        public double BuyPrice3;

        /// <summary>
        /// 买四价
        /// </summary>
        public double BuyPrice4;

        /// <summary>
        /// 买五价
        /// </summary>
        public double BuyPrice5;

        /// <summary>
        /// 买六价
        /// </summary>
        public double BuyPrice6;

        /// <summary>
        /// 买七价
        /// </summary>
        public double BuyPrice7;

        /// <summary>
        /// 买八价
        /// </summary>
        public double BuyPrice8;

        /// <summary>
        /// 买九价
        /// </summary>
        public double BuyPrice9;

        /// <summary>
        /// 买十价
        /// </summary>
        public double BuyPrice10;

        /// <summary>
        /// 卖价一
        /// </summary>
        public double SalePrice1;

        /// <summary>
        /// 卖价二
        /// </summary>
        public double SalePrice2;

        /// <summary>
        /// 卖价三
        /// </summary>
        public double SalePrice3;

        /// <summary>
        /// 卖价四
        /// </summary>
        public double SalePrice4;

        /// <summary>
        /// 卖价五
        /// </summary>
        public double SalePrice5;

        /// <summary>
        /// 卖价六
        /// </summary>
        public double SalePrice6;

        /// <summary>
        /// 卖价七
        /// </summary>
        public double SalePrice7;

        /// <summary>
        /// 卖价八
        /// </summary>
        public double SalePrice8;

        /// <summary>
        /// 卖价九
        /// </summary>
        public double SalePrice9;

        /// <summary>
        /// 卖价十
        /// </summary>
        public double SalePrice10;

        /// <summary>
        /// 买一数量
        /// </summary>
        public int BuyAmount1;

        /// <summary>
        /// 买二数量
        /// </summary>
        public int BuyAmount2;

        /// <summary>
        /// 买三数量
        /// </summary>
        public int BuyAmount3;

        /// <summary>
        /// 买四数量
        /// </summary>
        public int BuyAmount4;

        /// <summary>
        /// 买五数量
        /// </summary>
        public int BuyAmount5;

        /// <summary>
        /// 买六数量
        /// </summary>
        public double BuyAmount6;

        /// <summary>
        /// 买七数量
        /// </summary>
        public double BuyAmount7;

        /// <summary>
        /// 买八数量
        /// </summary>
        public double BuyAmount8;

        /// <summary>
        /// 买九数量
        /// </summary>
        public double BuyAmount9;

        /// <summary>
        /// 买十数量
        /// </summary>
        public double BuyAmount10;

        /// <summary>
        /// 卖一数量
        /// </summary>
        public int SaleAmount1;

        /// <summary>
        /// 卖二数量
        /// </summary>
        public int SaleAmount2;

        /// <summary>
        /// 卖三数量
        /// </summary>
        public int SaleAmount3;

        /// <summary>
        /// 卖四数量
        /// </summary>
        public int SaleAmount4;

        /// <summary>
        /// 卖五数量
        /// </summary>
        public int SaleAmount5;

        /// <summary>
        /// 卖六数量
        /// </summary>
        public double SaleAmount6;

        /// <summary>
        /// 卖七数量
        /// </summary>
        public double SaleAmount7;

        /// <summary>
        /// 卖八数量
        /// </summary>
        public double SaleAmount8;

        /// <summary>
        /// 卖九数量
        /// </summary>
        public double SaleAmount9;

        /// <summary>
        /// 卖十数量
        /// </summary>
        public double SaleAmount10;

        /// <summary>
        /// 期权交易日状态
        /// </summary>
        public string ExchangeIndex;

        /// <summary>
        /// 期权结算日状态
        /// </summary>
        public char CloseExchangeIndex;

        /// <summary>
        /// 昨结算价
        /// </summary>
        public double PreSquarePrice;

        /// <summary>
        /// 今结算价
        /// </summary>
        public double SquarePrice;

        /// <summary>
        /// 集合竞价价格
        /// </summary>
        public double AuctionPrice;

        /// <summary>
        /// 集合竞价数量
        /// </summary>
        public double AuctionAmount;

        /// <summary>
        /// 有效未平合约数
        /// </summary>
        public double UndropAmount;

        /// <summary>
        /// 期权合约状态
        /// </summary>
        public string OptexchStatus;

        /// <summary>
        /// 期权开仓权限
        /// </summary>
        public string OptOpenRestriction;

        /// <summary>
        /// 行情时间戳
        /// </summary>
        public int TimeStamp;

        /// <summary>
        /// 最后成交价
        /// </summary>
        public double LastTickPrice;

        /// <summary>
        /// 行权价格
        /// </summary>
        public double ExercisePrice;

        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string StockCode;

        /// <summary>
        /// 每手股数
        /// </summary>
        public int AmountPerHand;

        /// <summary>
        /// 认购认沽标志
        /// </summary>
        public char OptionType;

        /// <summary>
        /// 合约最新价涨幅
        /// </summary>
        public int RiseAndFallFlag;

        /// <summary>
        /// 合约最新价涨跌
        /// </summary>
        public double RiseAndFallValue;

        /// <summary>
        /// 合约最新价涨跌幅
        /// </summary>
        public double RiseAndFallRange;

        /// <summary>
        /// 标的最新价格
        /// </summary>
        public double OptionPrice;

        /// <summary>
        /// 杠杆率(最新价)
        /// </summary>
        public double Lever;

        /// <summary>
        /// 真实杠杆
        /// </summary>
        public double TrueLever;

        /// <summary>
        /// 平值行权价
        /// </summary>
        public double OverflowPrice;

        /// <summary>
        /// 内涵价值
        /// </summary>
        public double InwardValue;

        /// <summary>
        /// 时间价值[数字类型，直接计算]
        /// </summary>
        public double TimeValue;

        /// <summary>
        /// 波幅
        /// </summary>
        public string Amplitude;

        /// <summary>
        /// 期权合约保证金
        /// </summary>
        public double OptionMargin;

        /// <summary>
        /// 起始日期
        /// </summary>
        public int BeginDate;

        /// <summary>
        /// 到期日
        /// </summary>
        public int EndDate;

        /// <summary>
        /// 行权起始日期
        /// </summary>
        public int ExeBeginDate;

        /// <summary>
        /// 行权截止日期
        /// </summary>
        public int ExeEndDate;

        /// <summary>
        /// 欧式、美式期权标志
        /// </summary>
        public char OptionMode;

        /// <summary>
        /// theta 火
        /// </summary>
        public string theta;

        /// <summary>
        /// gamma 火
        /// </summary>
        public string gamma;

        /// <summary>
        /// vega 火
        /// </summary>
        public string vega;

        /// <summary>
        /// delta 火
        /// </summary>
        public string delta;

        /// <summary>
        /// rho 火
        /// </summary>
        public string rho;

        /// <summary>
        /// 隐含波动率
        /// </summary>
        public string yinBo;

    }
}
