/*
 * Region exposing a select command that takes an int market type; the command is enabled for any
 * value except -1, and each read of the property builds a new command.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Platform.Input;
using IUV.Adapter.Quote;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SELLAFEN.OptionCombTrade
{
    public class OTAccountMonitor : Region
    {

        #region SelectCommand

        public ICommand SelectCommand { get => new RelayCommand<int>(OnSelect, (marketType) => -1 != marketType); }

        #endregion

        #region OnSelect

        void OnSelect(int marketType)
        {

        }

        #endregion
    }
}
