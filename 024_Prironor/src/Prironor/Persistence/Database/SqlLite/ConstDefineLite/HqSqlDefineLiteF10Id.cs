namespace Prironor.Persistence.Database.SqlLite.ConstDefineLite
{
    /// <summary>SQL of the watched-quote table (SelfHq), one row per account, exchange and code.</summary>
    public static class HqSqlDefineLiteF10Id
    {
        public const string AddSelfHq = "replace into SelfHq (Account, Exchange, Code, StockName, OriginalExchangeType) values (@Account, @Exchange, @Code, @StockName, @OriginalExchangeType)";
        public const string DeleteSelfHq = "delete from SelfHq where Account = @Account and Exchange = @Exchange and Code = @Code";
        public const string SelectSelfHq = "select Exchange, Code from SelfHq where Account = @Account";
    }
}
