using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// How unfilled orders are handled after withdrawal, with implicit values 0 to 2.
    /// </summary>
    public enum WithdrawMode
    {
        [Description("撤补")]
        WithdrawRedeem,
        [Description("不撤补")]
        NoWithdrawRedeem,
        [Description("撤单")]
        NoRedeem,
    }
}
