/*
 * Pairs a page Id with its CommonHoldTable rows and the per-row handler. The option and stock hold
 * list queries return it.
 */
using System.Collections.Generic;
using HSUCF.WPF.Core;
using Prironor.Business.Core;

namespace CommonDataInterfaceCenter
{
    public class CommonOptionHoldTableFilter
    {
        public List<CommonHoldTable> HoldTables;

        public string Id
        {
            get;
            set;
        }

        public CommonHoldTableReceivedHander EventName
        {
            get;
            set;
        }
    }

}
