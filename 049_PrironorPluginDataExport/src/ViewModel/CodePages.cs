using System.Runtime.CompilerServices;
using System.Text;

namespace Prironor.Plugin.DataExport
{
    internal static class CodePages
    {
        /// <summary>
        /// The exports write GB2312, which .NET has only through the code-page provider: it is
        /// registered once, when the data export's assembly is first used.
        /// </summary>
        [ModuleInitializer]
        internal static void Register()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
