namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// Direction of money for a fund drawer transfer: into the account, out of it, or rolled between centres.
    /// </summary>
    public enum InoutFlag
    {
        In,
        Out,
        Roll,
    }
}
