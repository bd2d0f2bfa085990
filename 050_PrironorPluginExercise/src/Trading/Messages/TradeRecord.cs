namespace Trading.Messages
{
    /// <summary>
    /// 客户委托自动生成期权行权指令相关的客户资金账户信息
    /// 指令字段:ExchangeType,UnderlyingInstrID,Amount,NewAmount,Remark,AccountID,LockType
    /// </summary>
    internal class TradeRecord
    {
        /// <summary>
        /// Remark is held in a private field behind GetRemark/SetRemark instead of an
        /// auto-property, so it is not a public property and any code that reads record properties
        /// by reflection or binding will not see it.
        /// </summary>
        private string remark;

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 标的
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 合约数量
        /// </summary>
        public double Amount { get; set; }

        /// <summary>
        /// 新数量
        /// </summary>
        public double NewAmount { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string GetRemark()
        {
            return remark;
        }

        /// <summary>
        /// Stores the value as given; null is accepted unchanged.
        /// </summary>
        public void SetRemark(string value)
        {
            remark = value;
        }

        /// <summary>
        /// 客户帐号
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 账户锁定类型
        /// </summary>
        public char LockType { get; set; }

    }
}
