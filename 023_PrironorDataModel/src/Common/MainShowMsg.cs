/*
 * Message holding one show flag, which is false by default.
 */
namespace Prironor.DataModel.Common
{
    public class MainShowMsg
    {
        public bool IsShow { get; set; }
    }
}
