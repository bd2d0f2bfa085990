/*
 * Message wrapping a single ClientAction value, with no behaviour.
 */
using HSUCF.WPF.Core.Message;
using System;

namespace Prironor.DataModel.Common
{
    public class ClientActionMsg
    {
        public ClientAction Action { get; set; }
    }
}
