/*
 * Trading region that exposes four order commands to bound views: entrust, withdraw, re-entrust,
 * and a combined withdraw with re-entrust.
 */
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionCombTrade
{
    public class OTCustomTrade : Region
    {
        /// <summary>
        /// Like the other three command properties, this getter returns a new RelayCommand on every
        /// read, so two bindings never share one command instance.
        /// </summary>
        public ICommand EntrustCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                });
            }
        }
        public ICommand WithDrawCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                });
            }
        }
        public ICommand ReEntrustCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                });
            }
        }
        public ICommand WithDraw_ReEntrustCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                });
            }
        }
    }
}
