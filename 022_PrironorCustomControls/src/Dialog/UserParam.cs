/*
 * Name and value pair for MTOrderConfirmDialog's editable field; OK writes ParamValue back.
 */
namespace Prironor.CustomControls.Dialog
{
    public class UserParam
    {
        public string ParamName { get; set; }

        public string ParamValue { get; set; }
    }
}
