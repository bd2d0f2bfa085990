/*
 * Names each connection, login, authentication, query and subscription step as a string const.
 * Because they are consts, the values are compiled into every caller, so changing one means
 * rebuilding the code that uses it.
 */
namespace Prironor.Business.Core.Services.Detail
{
    public class LoginTaskKey
    {
        public const string Connect = "Connect";
        public const string Login = "Login";

        public const string Authenticate = "Authenticate";

        /// <summary>
        /// Most query values differ from their member names, such as QryExchTime holding
        /// "ReqExchangeTimeQry", so match on the constant, never on a string built from the name.
        /// </summary>
        public const string QryInvestorInfo = "ReqQryInvestorInfo";
        public const string QryExchTime = "ReqExchangeTimeQry";
        public const string QryExchStatus = "ReqExchStatus";
        public const string QryCode = "ReqCodeInfos";
        public const string QryCombCode = "FutuCombCodeQry";
        public const string QryHoldDetail = "ReqQryHoldDetail";

        public const string QryFundAccount = "ReqAccInfos";
        public const string QryStrategy = "ReqStrategyInfos";
        public const string QryAvailableStrategy = "ReqAvailableStrategyInfo";

        public const string QryMainAccountFund = "ReqQryMainAccountFunds";
        public const string QryFund = "ReqQryFunds";
        public const string QryOrder = "ReqQryOrder";
        public const string QryBusiness = "ReqQryBusiness";
        public const string QryHold = "ReqQryHold";

        public const string QryRiskWarnning = "ReqRiskWarnning";

        public const string Subsribe = "Subscribe";
        public const string SubscribeCmd = "SubscribeCmd";
    }
}
