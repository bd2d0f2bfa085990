/*
 * Adds three bindable properties to StrategicBuildModel: a star flag, a text for the trade
 * direction, and a nested collection of sub-rows. Each property reads and writes its value through
 * the base class's GetValue/SetValue, keyed by a lambda that names the property.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Model;
using HSUCF.WPF.Core.Relay;
using HSUCF.WPF.Core.Services;
using HSUCF.WPF.Core.Validation;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;

namespace StrategicPortfolioTrading
{
    public class StrategicBuildModelVO : StrategicBuildModel
    {

        /// <summary>
        /// Stored as an int, not a bool, so bindings see whatever number the caller assigns.
        /// </summary>
        public int IsStar
        {
            get { return this.GetValue(() => IsStar); }
            set { this.SetValue(() => IsStar, value); }
        }


        /// <summary>
        /// 买卖方向中文描述
        /// </summary>
        public string DirectionStr
        {
            get { return this.GetValue(() => DirectionStr); }
            set { this.SetValue(() => DirectionStr, value); }
        }

        /// <summary>
        /// 子信息
        /// </summary>
        public ObservableCollection<StrategicBuildModel> SubInfos
        {
            // Sub-rows are typed as the base StrategicBuildModel, not as StrategicBuildModelVO, so
            // they carry none of these extra properties.
            get { return this.GetValue(() => SubInfos); }
            set { this.SetValue(() => SubInfos, value); }
        }

    }
}
