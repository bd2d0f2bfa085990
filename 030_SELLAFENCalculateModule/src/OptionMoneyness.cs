/*
 * Moneyness levels are numbered 0 to 2, from out-of-the-money to in-the-money.
 */
namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权合约当前的虚实度
    /// </summary>
    public enum OptionMoneyness
    {
        OutOfTheMoney = 0,
        AtTheMoney = 1,
        InTheMoney = 2,
    }
}
