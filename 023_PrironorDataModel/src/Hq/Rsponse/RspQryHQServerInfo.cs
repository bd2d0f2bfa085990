/*
 * Holds a market code and an instrument name for a quote-server query reply, with each property
 * read and written through the inherited GetValue and SetValue helpers, keyed by a lambda that
 * names it.
 */
using HSUCF.WPF.Core;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspQryHQServerInfo : ViewModelBase
    {
        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType
        {
            get { return GetValue(() => ExchangeType); }
            set { SetValue(() => ExchangeType, value); }
        }

        /// <summary>
        /// 金融工具名称
        /// </summary>
        public string FinanceName
        {
            get { return GetValue(() => FinanceName); }
            set { SetValue(() => FinanceName, value); }
        }
    }
}
