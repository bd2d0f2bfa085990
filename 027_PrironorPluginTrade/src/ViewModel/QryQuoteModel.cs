using Prironor.DataModel.Rsponse;
using System.ComponentModel;
using System.Reflection;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Grid row of the quote-request query: a copy of the reply that refreshes its cells when a
    /// later report arrives.
    /// </summary>
    public class QryQuoteModel : RspQryQuoteField, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public QryQuoteModel(RspQryQuoteField rsp)
        {
            foreach (PropertyInfo p in typeof(RspQryQuoteField).GetProperties())
            {
                if (p.CanWrite)
                {
                    p.SetValue(this, p.GetValue(rsp));
                }
            }
        }

        /// <summary>
        /// Code and account, upper case, for the grid's text filter.
        /// </summary>
        public string FilterString => $"{InstrumentID}{AccountID}".ToUpper();

        public void UpdateBySrc(RspQryQuoteField rsp)
        {
            if (Update(rsp))
            {
                ErrorNo = rsp.ErrorNo;
                ErrorInfo = rsp.ErrorInfo;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }
}
