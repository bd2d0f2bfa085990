using System.Collections.Generic;

namespace Prironor.Api.Ufx.Impl
{
    /// <summary>
    /// The translation table TranslateErrorMsg looks codes up in. The gateway's own table of
    /// codes is not in the tree, so none is listed: every code keeps the gateway's text behind
    /// the "not translated" prefix.
    /// </summary>
    partial class UfxErrMsgHelper
    {
        private static readonly Dictionary<int, string> ufxErrMsg = new Dictionary<int, string>();
    }
}
