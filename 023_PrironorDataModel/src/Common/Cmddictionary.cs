/*
 * Holds single-character codes for price types, trigger price types, trigger conditions and
 * take-profit/stop-loss types. The same character is reused across groups, so '0' means
 * CmdLatestPrice, CmdSpecifiedPrice or CmdtopProfitStopLoss depending on which field it is
 * compared with.
 */
namespace Prironor.DataModel.Common
{
    public class Cmddictionary : object
    {
        #region member variables
        /// <summary>
        /// '\0' is the default char value, so a char field that was never assigned compares equal
        /// to CmdNotDefine.
        /// </summary>
        public const char CmdNotDefine = '\0';

        #region 价格类型
        /// <summary>
        /// 最新价
        /// </summary>
        public const char CmdLatestPrice = '0';
        /// <summary>
        /// 买入价
        /// </summary>
        public const char CmdBuyPrice = '1';
        /// <summary>
        ///  卖出价
        /// </summary>
        public const char CmdSalePrice = '2';
        #endregion

        #region 触发价格类型
        public const char CmdSpecifiedPrice = '0';
        public const char CmdmarketPrice = '1';
        #endregion

        #region 触发条件
        public const char CmdLatestPriceFluctuation = '2';
        public const char CmdBuyPriceluctuation = '3';
        public const char CmdSalePriceluctuation = '4';
        #endregion
        #region 止盈止损类型
        public const char CmdtopProfitStopLoss = '0';//止盈止损
        public const char CmdFloatingStopLoss = '1';//浮动止损
        #endregion

        #endregion
    }
}
