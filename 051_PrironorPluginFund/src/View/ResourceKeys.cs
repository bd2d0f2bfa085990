namespace Prironor.Plugin.Fund.View
{
    /// <summary>
    /// Keys of the string table (ResourceUtility.LoadString) for the today-query window's export.
    /// </summary>
    internal static class ResourceKeys
    {
        public const string FundDeal = "FundDeal";
        public const string FundDealSummary = "FundDealSummary";
        public const string FundExercise = "FundExercise";
        public const string FundEntrust = "FundEntrust";
        public const string FundSaveResult = "FundSaveResult";
        public const string FundSaveFail = "FundSaveFail";
        public const string FundSaveSuccess = "FundSaveSuccess";
    }
}
