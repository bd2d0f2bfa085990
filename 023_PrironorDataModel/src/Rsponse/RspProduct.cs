namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One product (fund) the login account may trade for, from the product query.
    /// </summary>
    public class RspProduct
    {
        public string BrokerId { get; set; }
        public string FundAccount { get; set; }
        public string ProdAccount { get; set; }
        public string ProductName { get; set; }
    }
}

namespace Prironor.DataModel.Rsponse
{
    public static class RspProductEx
    {
        /// <summary>
        /// Only FundAccount goes into the key, built the same way as the fund account key for hold
        /// details so that the two can be matched. A null account gives an empty string.
        /// </summary>
        public static string GetUserKey(this RspProduct rsp)
        {
            return string.Format("{0}", rsp.FundAccount);
        }
    }
}
