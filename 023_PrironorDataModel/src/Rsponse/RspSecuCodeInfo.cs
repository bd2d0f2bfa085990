namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答证券信息
    /// </summary>
    public class RspSecuCodeInfo
    {
        /// <summary>
        /// 交易所类型
        /// <remarks>
        /// 见交易所类型
        /// </remarks>
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 证券类型
        /// </summary>
        public string StockType { get; set; }

        /// <summary>
        /// 证券内码
        /// </summary>
        public string InternalCode { get; set; }

        /// <summary>
        /// 冻结专户
        /// </summary>
        public string FrozenCode { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 中文名
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 拼音代码
        /// </summary>
        public string SpellCode { get; set; }

        /// <summary>
        /// 关联证券
        /// </summary>
        public string RelativeCode { get; set; }

        /// <summary>
        /// 证券状态
        /// </summary>
        public char StkcodeStatus { get; set; }

        /// <summary>
        /// 债券期限（暂停使用）
        /// </summary>
        public int BondTerm { get; set; }

        /// <summary>
        /// 缺省价格
        /// </summary>
        public double DefaultPrice { get; set; }

        /// <summary>
        /// 基准价格
        /// </summary>
        public double BasePrice { get; set; }

        /// <summary>
        /// 最新价格
        /// </summary>
        public double LastPrice { get; set; }

        /// <summary>
        /// 收盘价格
        /// </summary>
        public double ClosePrice { get; set; }

        /// <summary>
        /// 净值
        /// </summary>
        public double NetValue { get; set; }

        /// <summary>
        /// 上限价格
        /// </summary>
        public double UpPrice { get; set; }

        /// <summary>
        /// 下限价格
        /// </summary>
        public double DownPrice { get; set; }

        /// <summary>
        /// 当日限买额度
        /// </summary>
        public double HighAmount { get; set; }

        /// <summary>
        /// 当日限卖额度
        /// </summary>
        public double LowAmount { get; set; }

        /// <summary>
        /// 代保管
        /// </summary>
        public char Trustee { get; set; }

        /// <summary>
        /// 允许透支
        /// </summary>
        public char Overdraw { get; set; }

        /// <summary>
        /// 资产标志
        /// </summary>
        public char AssetFlag { get; set; }

        /// <summary>
        /// 每手面额
        /// </summary>
        public double AmountPerHand { get; set; }

        /// <summary>
        /// 库存单位
        /// </summary>
        public int StoreUnit { get; set; }

        /// <summary>
        /// 申报单位
        /// </summary>
        public int ReportUnit { get; set; }

        /// <summary>
        /// 买入单位
        /// </summary>
        public int BuyUnit { get; set; }

        /// <summary>
        /// 卖出单位
        /// </summary>
        public int SellUnit { get; set; }

        /// <summary>
        /// 价格步长
        /// </summary>
        public double PriceStep { get; set; }

        /// <summary>
        /// 价位级数
        /// </summary>
        public int PriceGrade { get; set; }

        /// <summary>
        /// 申报方向
        /// </summary>
        public char ReportDirection { get; set; }

        /// <summary>
        /// 轧差方向
        /// </summary>
        public char StockDirection { get; set; }

        /// <summary>
        /// 冻结资金标志
        /// </summary>
        public double FundFrozen { get; set; }

        /// <summary>
        /// 资金即时返回标志
        /// </summary>
        public char FundRealBack { get; set; }

        /// <summary>
        /// 证券即时返回标志
        /// </summary>
        public char StockRealBack { get; set; }

        /// <summary>
        /// 场内确认方式
        /// </summary>
        public char MatchType { get; set; }

        /// <summary>
        /// T+n标志
        /// </summary>
        public char TnType { get; set; }

        /// <summary>
        /// 资金返回周期
        /// </summary>
        public int FundBackN { get; set; }

        /// <summary>
        /// 证券返回周期
        /// </summary>
        public int StockBackN { get; set; }

        /// <summary>
        /// 面值
        /// </summary>
        public double ParValue { get; set; }

        /// <summary>
        /// 发行量
        /// </summary>
        public double HoldAmount { get; set; }

        /// <summary>
        /// 市场日期
        /// </summary>
        public int MarketDate { get; set; }

        /// <summary>
        /// 缺省价格类型
        /// </summary>
        public char DefaultpriceType { get; set; }

        /// <summary>
        /// 限价类型
        /// </summary>
        public char LimitpriceType { get; set; }

        /// <summary>
        /// 基准价格类型
        /// </summary>
        public char BasepriceType { get; set; }

        /// <summary>
        /// 申报数量最大值
        /// </summary>
        public int LimitValueUp { get; set; }

        /// <summary>
        /// 申报数量最小值
        /// </summary>
        public int LimitValueLow { get; set; }

        /// <summary>
        /// 专用证券账户
        /// </summary>
        public string BuyClient { get; set; }

        /// <summary>
        /// 卖出证券账户
        /// </summary>
        public string SellClient { get; set; }

        /// <summary>
        /// 买入持有
        /// </summary>
        public string BuyHolder { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char EnEntrustWay { get; set; }

        /// <summary>
        /// 合格投资者风险等级
        /// </summary>
        public int EligRiskLevel { get; set; }

        /// <summary>
        /// 最低金额
        /// </summary>
        public double LowBalance { get; set; }

        /// <summary>
        /// 最高金额
        /// </summary>
        public double HighBalance { get; set; }

        /// <summary>
        /// 撤单最低金额
        /// </summary>
        public double CancelLowBalance { get; set; }

        /// <summary>
        /// 撤单最高金额
        /// </summary>
        public double CancelHighBalance { get; set; }

        /// <summary>
        /// 上市日期
        /// </summary>
        public int IssueDate { get; set; }

        /// <summary>
        /// 最新修改日期(新债质押代码库)
        /// </summary>
        public int ModifyDate { get; set; }

        /// <summary>
        /// 是否合格投资者
        /// </summary>
        public char BondinvFlag { get; set; }

        /// <summary>
        /// 退市标志
        /// </summary>
        public char DelistFlag { get; set; }

        /// <summary>
        /// 预摘牌日期
        /// </summary>
        public int DelistDate { get; set; }

        /// <summary>
        /// 是否正回购
        /// </summary>
        public char StbtransType { get; set; }

        /// <summary>
        /// 证券子类型
        /// </summary>
        public string SubStockType { get; set; }

        /// <summary>
        /// 证券代码控制字符 
        /// </summary>
        public string StkcodeCtrlstr { get; set; }

        /// <summary>
        /// 是否除权
        /// </summary>
        public char ExdividendFlag { get; set; }

        /// <summary>
        /// 做市商数量
        /// </summary>
        public double MarketmakerAmount { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易平台
        /// </summary>
        public char TradePlat { get; set; }

        /// <summary>
        /// 质押回购状态
        /// </summary>
        public char StbtransStatus { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
    }
}
