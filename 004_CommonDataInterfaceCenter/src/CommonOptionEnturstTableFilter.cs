/*
 * Pairs a page Id with its CommonEntrustTable rows and the per-row handler. The option and stock
 * entrust list queries return this type.
 */
using System.Collections.Generic;
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    public class CommonOptionEnturstTableFilter
    {
        public List<CommonEntrustTable> EntrustTables;

        public string Id
        {
            get;
            set;
        }

        public CommonEntrustTableReceivedHander EventName
        {
            get;
            set;
        }
    }
}
