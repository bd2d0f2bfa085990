/*
 * Holds a pair of text values, LeftX and RightX, each stored through the base class's GetValue and
 * SetValue.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
    public class XSectionModel : ViewModelBase
    {
        public string LeftX
        {
            get { return GetValue(() => LeftX); }
            set { SetValue(() => LeftX, value); }
        }

        public string RightX
        {
            get { return GetValue(() => RightX); }
            set { SetValue(() => RightX, value); }
        }
    }
}
