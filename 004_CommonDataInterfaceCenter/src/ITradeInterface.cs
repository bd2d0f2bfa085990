using CommonDataInterfaceCenter.Model;
using HSUCF.WPF.Core.Interface;
using Prironor.Business.Core;
using Prironor.DataModel.Common;
using System.Collections.Generic;


namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Per-row callbacks used by the filter classes; each receives one record.
    /// </summary>
    public delegate void CommonOptionAssetReceivedHander(CommonOptionAsset optionAsset);
    public delegate void CommonEntrustTableReceivedHander(CommonEntrustTable entrustTable);
    public delegate void CommonMergeExerciseEnturstTableReceivedHander(CommonMergeExerciseEntrustTable entrustTable);
    public delegate void CommonDealTableReceivedHander(CommonDealTable dealTable);
    public delegate void CommonHoldTableReceivedHander(CommonHoldTable holdTable);
    public delegate void CommonMarketInfoReceivedHander(CommonMarketInfo marketInfo);
    /// <summary>
    /// Option trading contract loaded through TradeUtility. Results of sendEntrust come keyed by
    /// string and those of OptionWithdraw by int.
    /// </summary>
    public interface ITradeInterface
    {
        /// <summary>
        /// The serverKey argument matches Operator.ServerKey.
        /// </summary>
        CommonErrorInfo Login(string account, string password, string serverKey);
        string GetOptionLoginPass(string account);
        void OperrateAfterLogin();
        void SubAllHistoryEtfData();
        /// <summary>
        /// 下权利方交易委托 
        /// </summary>
        /// <param name="entrustInfos">委托业务子级组合</param>
        /// <param name="commonTraceInfo">策略回推对象</param>
        /// <param name="enableTrace">是否支持策略回推（默认否）</param>
        /// <param name="currentHandleIdAndstrategyId">标识当前是几号页面在进行委托 和 标识是哪个策略单</param>
        /// <returns></returns>
        Dictionary<string, CommonEntrustReturn> sendEntrust(List<CommonEntrustInfo> entrustInfos, CommonTraceInfo commonTraceInfo = null, bool enableTrace = false, string currentHandleIdAndstrategyId = "");

        /// <summary>
        /// 关闭对应页面的委托进度条
        /// </summary>
        /// <param name="pageId">页面Id</param>
        void CloseUnDealCmdByPageId(string pageId);

        /// <summary>
        /// No trace arguments, unlike sendEntrust.
        /// </summary>
        Dictionary<string, CommonExeciseEntrustReturn> sendExeciseEntrust(List<CommonExeciseEntrustInfo> entrustInfos);

        /// <summary>
        /// 行权委托选择一级证券账户状态
        /// </summary>
        void T2Uint(string id);

        /// <summary>
        /// 获取期权模块是否在用（期权模块或者期权行权），并返回对应的权利方账户，获取当前键委托类型和当前权限类型
        /// </summary>
        /// <returns></returns>
        UserBase getCurrentOptionOrStockUserBase(BusiType BusiSopt);

  

        /// <summary>
        /// Results arrive through the handler held by the filter, not as a return value.
        /// </summary>
        void GetAllSecMarket(CommonSecOptionMarketFilter filter);
        Dictionary<string, CommonOptionInfo> GetOptionData();
        Dictionary<string, List<string>> GetOptionDateDic();
        List<string> GetOptionType();
        Dictionary<string, CommonSecMarketInfo> GetMarketSecData();
        /// <summary>
        /// 获取单个期权行情
        /// </summary>
        /// <param name="optionCode">期权代码</param>
        /// <returns>期权行情实体（获取期权行情对象失败的话为null）</returns>
        CommonMarketInfo GetSingleMarketInfo(string optionCode);

        /// <summary>
        /// 获取单个证券行情
        /// </summary>
        /// <param name="stockCode">证券代码</param>
        /// <returns>证券行情实体（获取证券行情对象失败的话为null）</returns>
        CommonSecMarketInfo GetSingleSecMarketInfo(string stockCode);
        /// <summary>
        /// Quotes are pushed to filter.EventName for the codes in Optionlist.
        /// </summary>
        void GetAllOptionMarketByFilter(CommonOptionMarketFilter filter);

        /// <summary>
        /// 获得剩余时间的委托
        /// </summary>
        /// <param name="subCode">期权标的代码</param>
        /// <returns>剩余时间对应的期权行情对象</returns>
        Dictionary<string, string> GetRemainingDate(string subCode);
        /// <summary>
        /// Grouped by string key; each value holds several contracts for the underlying.
        /// </summary>
        Dictionary<string, List<CommonOptionInfo>> GetOption(string subCode);
        /// <summary>
        /// count limits how many prices are returned; minitueOrDay chooses the bar period.
        /// </summary>
        List<StockClosePriceInfo> GetStockCloseList(string code, string exchange, int count, int minitueOrDay);
        Dictionary<string, CommonMarketInfo> GetMarketData();

        /// <summary>
        /// 获取买卖期权当日委托监测
        /// </summary>
        /// <param name="id">页面Id</param>
        /// <returns></returns>
        CommonOptionEnturstTableFilter GetOptionTradeEntrustList(string id);

        /// <summary>
        /// 获取备兑当日委托监测
        /// </summary>
        /// <param name="id">页面ID</param>
        CommonOptionEnturstTableFilter GetOptionRightTradeEntrustList(string id);

        /// <summary>
        /// 获取行权交收界面-行权委托列表
        /// </summary>
        /// <param name="id">页面Id</param>
        /// <returns></returns>
        CommonMergeExerciseEnturstTableFilter GetMergeExerciseEntrustList(string id);

        /// <summary>
        /// 获取买卖期权持仓监测
        /// </summary>
        /// <param name="id">页面Id</param>
        /// <returns></returns>
        CommonOptionHoldTableFilter GetOptionTradeHoldList(string id);

        /// <summary>
        /// 获取单笔买卖特定持仓
        /// </summary>
        /// <param name="optionCode">合约代码（期权代码）</param>
        /// <param name="OptholdType">持仓类型</param>
        CommonHoldTable GetOptionTradeHoldSingle(string optionCode, char OptholdType);
        /// <summary>
        /// 获取备兑持仓监测
        /// </summary>
        /// <param name="id">页面Id</param>
        /// <returns></returns>
        CommonOptionHoldTableFilter GetOptionRightTradeHoldList(string id);

        /// <summary>
        /// 获取期权资产
        /// </summary>
        /// <param name="id">页面唯一的一个id str</param>
        /// <returns></returns>
        CommonOptionAssetFilter GetOptionAsset(string id);

        /// <summary>
        /// 获取期权交易成交
        /// </summary>
        /// <param name="id">页面Id</param>
        CommonOptionDealTableFilter GetOptionTradeDealList(string id);

        /// <summary>
        /// 授权方撤单
        /// </summary>
        /// <param name="WithdrawList">传过来的列表字段</param>
        /// <returns></returns>
        Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList);

        /// <summary>
        /// 注册所有的表格刷新事件
        /// </summary>
        void GetEvent(string id);

        /// <summary>
        /// Returns positions directly, with no page Id.
        /// </summary>
        List<CommonHoldInfo> GetOptionHold();

        /// <summary>
        /// 查询报价合约最大手续费
        /// </summary>
        void QryQuoteCommissionByUser(UserBase user);

        /// <summary>
        /// 期权-计算delta(call)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算delta(put)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算gamma(call)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算gamma(put)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算theta(call)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算theta(put)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算vega(call)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算vega(put)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算rho(call)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 期权-计算rho(put)
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">标的波动率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dDividend">派息比例</param>
        double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);
        /// <summary>
        /// 期权费计算(call)
        /// </summary>
        double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);
        /// <summary>
        /// 期权费计算(put)
        /// </summary>
        double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// Solves volatility for a call price between dFloatFloor and dFloatTop; parameters mirror
        /// InverseVolPut.
        /// </summary>
        double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor,
            double dDividend);
        /// <summary>
        /// 隐含波动率计算（Put）
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">行权价</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dExpirationTime">剩余期限（年）</param>
        /// <param name="dOptionPrice">期权价格</param>
        /// <param name="dFloatTop">波动率上限</param>
        /// <param name="dFloatFloor">波动率下限</param>
        /// <param name="dDividend">派息比例</param>
        double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
            double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor,
            double dDividend);

        /// <summary>
        /// 通过代码获取期权合约详情
        /// </summary>
        /// <param name="optionCode"></param>
        /// <returns></returns>
        CommonOptionInfo GetSingleOptionInfo(string optionCode);
    }
}
