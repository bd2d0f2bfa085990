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
