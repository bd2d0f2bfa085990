using System.ComponentModel.Composition;

namespace SolsaRio
{
    /// <summary>
    /// Empty logout request; the call needs no fields.
    /// </summary>
    public class CSHSInsReqOperLogoutField
    {
    }
}
