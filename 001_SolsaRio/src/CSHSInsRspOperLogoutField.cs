using System.ComponentModel.Composition;

namespace SolsaRio
{
    /// <summary>
    /// Empty logout response.
    /// </summary>
    public class CSHSInsRspOperLogoutField
    {
    }
}
