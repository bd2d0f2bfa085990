/*
 * Request passed to GetAllOptionMarketByFilter: Optionlist names the option codes wanted, Id tags
 * the requesting page, and EventName receives each CommonMarketInfo.
 */
using System.Collections.Generic;
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    public class CommonOptionMarketFilter
    {
        /// <summary>
        /// 放置期权代码的list
        /// </summary>
        public List<string> Optionlist { get; set; }
        public string Id
        {
            get;
            set;
        }
        public CommonMarketInfoReceivedHander EventName
        {
            get;
            set;
        }

        
    }
}
