/*
 * Plain message object holding a single closed flag.
 */
using HSUCF.WPF.Core.Message;

namespace Prironor.DataModel.Common
{
    public class CLoseMsg
    {
        /// <summary>
        /// A public field rather than a property; false until set.
        /// </summary>
        public bool IsClosed;
    }
}
