/*
 * A WPF view model for a dialog that edits risk-monitor alert rules. Each rule pairs an underlying
 * code with a monitor indicator, a comparison direction, a decimal threshold and an alert color.
 * The constructor fills the three choice lists from PublicDataService and the shared StaticModel
 * found through MtObjectLocator, preselects the first entry of each, and loads the saved rules.
 * Commands add or update a rule, delete a rule, or copy the rule selected in the grid back into
 * the editing fields. Each add, confirmed update or delete pushes the whole rule list to
 * StaticModel and writes it to XML.
 */
using System;
using System.Windows;
using System.Windows.Input;

using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.Common.Public;
using Prironor.Business.Core.Services;
using Prironor.Plugin.RiskMonitor.Model;

namespace Prironor.Plugin.RiskMonitor.ViewModel
{
    /// <summary>
    /// Every property setter raises PropertyChanged only when the new value differs, so assigning
    /// the same collection or item again does not refresh bindings.
    /// </summary>
    public class MonitorParamConfigVm : INotifyPropertyChanged
    {

        #region INotifyPropertyChanged impl
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string passed in must match the property name exactly, or bound controls will not
        /// refresh.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
        /// <summary>
        /// 持有该VM的Window对象
        /// </summary>
        private HsWindow destWindow;

        /// <summary>
        /// The owner is stored before the lists are built; a null owner makes every message box
        /// fall back to PBoxContext.MainWindow.
        /// </summary>
        public MonitorParamConfigVm(HsWindow owner)
        { 
            destWindow = owner;
            InitBasicDatas();
        }
  
        /// <summary>
        /// 标的代码显示项目
        /// </summary>
        private ObservableCollection<DisplayItem> _targetCodeInfos;
        /// <summary>
        /// For each item, KeyInfo holds the exchange type, ValueInfo holds the subject code and
        /// DisplayName holds the target code shown to the user.
        /// </summary>
        public ObservableCollection<DisplayItem> TargetCodeInfos
        {
            get
            {
                return _targetCodeInfos;
            }
            set
            {
                if (_targetCodeInfos != value)
                {
                    _targetCodeInfos = value;
                    NotifyPropertyChanged("TargetCodeInfos");
                }
            }
        }

        /// <summary>
        /// 所选标的显示项目
        /// </summary>
        private DisplayItem _targetCodeInfoSelected;
        public DisplayItem TargetCodeInfoSelected
        {
            get
            {
                return _targetCodeInfoSelected;
            }
            set
            {
                if (_targetCodeInfoSelected != value)
                {
                    _targetCodeInfoSelected = value;
                    NotifyPropertyChanged("TargetCodeInfoSelected");
                }
            }
        }

        /// <summary>
        /// 指标显示项目
        /// </summary>
        private ObservableCollection<DisplayItem> _monitors;
        public ObservableCollection<DisplayItem> Monitors
        {
            get
            {
                return _monitors;
            }
            set
            {
                if (_monitors != value)
                {
                    _monitors = value;
                    NotifyPropertyChanged("Monitors");
                }
            }
        }

        /// <summary>
        /// 所选指标显示项目
        /// </summary>
        private DisplayItem _monitorSelected;
        public DisplayItem MonitorSelected
        {
            get
            {
                return _monitorSelected;
            }
            set
            {
                if (_monitorSelected != value)
                {
                    _monitorSelected = value;
                    NotifyPropertyChanged("MonitorSelected");
                }
            }
        }

        /// <summary>
        /// 比较条件显示项目
        /// </summary>
        private ObservableCollection<DisplayItem> _compareDirections;
        public ObservableCollection<DisplayItem> CompareDirections
        {
            get
            {
                return _compareDirections;
            }
            set
            {
                if (_compareDirections != value)
                {
                    _compareDirections = value;
                    NotifyPropertyChanged("CompareDirections");
                }
            }
        }

        /// <summary>
        /// 所选比较条件显示项目
        /// </summary>
        private DisplayItem _compareDirectionSelected;
        public DisplayItem CompareDirectionSelected
        {
            get
            {
                return _compareDirectionSelected;
            }
            set
            {
                if (_compareDirectionSelected != value)
                {
                    _compareDirectionSelected = value;
                    NotifyPropertyChanged("CompareDirectionSelected");
                }
            }
        }

        /// <summary>
        /// 阀值
        /// </summary>
        private decimal _thresholdValue;
        /// <summary>
        /// Kept as decimal for editing but stored in the rule as double; GridMonitorSelectedChange
        /// converts it back, so 1.5 entered here is saved as 1.5 and returns as 1.5m.
        /// </summary>
        public decimal ThresholdValue
        {
            get
            {
                return _thresholdValue;
            }
            set
            {
                if (_thresholdValue != value)
                {
                    _thresholdValue = value;
                    NotifyPropertyChanged("ThresholdValue");
                }
            }
        }

        /// <summary>
        /// 告警颜色
        /// </summary>
        private Color _alertColor;
        /// <summary>
        /// The plain Color is edited here; each rule instead holds a new SolidColorBrush built from
        /// it, and its Color is read back when a grid row is selected.
        /// </summary>
        public Color AlertColor
        {
            get
            {
                return _alertColor;
            }
            set
            {
                if (_alertColor != value)
                {
                    _alertColor = value;
                    NotifyPropertyChanged("AlertColor");
                }
            }
        }
        /// <summary>
        /// 监控参数列表
        /// </summary>
        private ObservableCollection<MonitorParamModel> _monitorParamModels;
        public ObservableCollection<MonitorParamModel> MonitorParamModels
        {
            get
            {
                return _monitorParamModels;
            }
            set
            {
                if (_monitorParamModels != value)
                {
                    _monitorParamModels = value;
                    NotifyPropertyChanged("MonitorParamModels");
                }
            }
        }

        /// <summary>
        /// 选中的监控参数
        /// </summary>
        private MonitorParamModel _monitorParamModelSelected;
        /// <summary>
        /// The grid sets this value; GridMonitorSelectedChangeCmd then reads it to load the fields.
        /// </summary>
        public MonitorParamModel MonitorParamModelSelected
        {
            get
            {
                return _monitorParamModelSelected;
            }
            set
            {
                if (_monitorParamModelSelected != value)
                {
                    _monitorParamModelSelected = value;
                    NotifyPropertyChanged("MonitorParamModelSelected");
                }
            }
        }

        #region 命令和响应方法

        /// <summary>
        /// 添加/修改监控参数的命令
        /// </summary>
        public ICommand AddModConfigCmd
        {
            get
            {
                // Each read of the property builds a new command object wrapping AddModConfig.
                return new RelayCommand(AddModConfig);
            }
        }

        /// <summary>
        /// 删除监控参数的命令
        /// </summary>
        public ICommand DeleteMonitorParamCmd
        {
            get
            {
                // The typed command hands its command parameter, the row's rule, straight to
                // DeleteMonitorParam.
                return new RelayCommand<MonitorParamModel>(DeleteMonitorParam);
            }
        }

        /// <summary>
        /// 选中监控参数时的命令
        /// </summary>
        public ICommand GridMonitorSelectedChangeCmd
        {
            get
            {
                return new RelayCommand(GridMonitorSelectedChange);
            }
        }

        #region 初始化

        /// <summary>
        /// 初始化基础数据
        /// </summary>
        private void InitBasicDatas()
        {
            // The service result is materialized once, then each underlying becomes a display
            // item.
            var underlyings = PublicDataService.GetInstance().GetUnderlyingCodes().ToList();
            TargetCodeInfos = new ObservableCollection<DisplayItem>();
            underlyings.ForEach(a =>
            {
                TargetCodeInfos.Add(new DisplayItem()
                {
                    KeyInfo = a.ExchangeType,
                    ValueInfo = a.SubjectCode,
                    DisplayName = a.TargetCode,
                });
            });

            // An empty list leaves the selection null, and AddModConfig then stops with the
            // target-code message.
            TargetCodeInfoSelected = TargetCodeInfos.FirstOrDefault();

            Monitors = new ObservableCollection<DisplayItem>();
            // Each monitor key serves as both KeyInfo and ValueInfo; it must be the decimal text
            // of a monitor number, because rules are matched with MonitorNo.ToString() and saved
            // with Convert.ToInt32. For example, key "3" pairs with MonitorNo 3.
            foreach (var monitor in MtObjectLocator.GetOrDefault<StaticModel>().MonitorDict)
            {
                Monitors.Add(new DisplayItem()
                {
                    KeyInfo = monitor.Key,
                    ValueInfo = monitor.Key,
                    DisplayName = monitor.Value
                });
            }

            MonitorSelected = Monitors.FirstOrDefault();

            CompareDirections = new ObservableCollection<DisplayItem>();
            // Compare-direction keys follow the same rule: CompareDirection.ToString() must equal
            // the key for a saved rule to reselect it.
            foreach (var cd in MtObjectLocator.GetOrDefault<StaticModel>().CompareDirectionDict)
            {
                CompareDirections.Add(new DisplayItem()
                {
                    KeyInfo = cd.Key,
                    ValueInfo = cd.Key,
                    DisplayName = cd.Value
                });
            }

            CompareDirectionSelected = CompareDirections.FirstOrDefault();

            // Dark blue is the starting alert color for new rules.
            AlertColor = Colors.DarkBlue;

            // The collection must exist before InitMonitorParamModels, because that method adds
            // into it.
            MonitorParamModels = new ObservableCollection<MonitorParamModel>();
            InitMonitorParamModels();
        }

        #endregion

        /// <summary>
        /// 添加/修改监控参数
        /// </summary>
        private void AddModConfig()
        {
            // The three checks below run in order, and the first empty selection stops the method
            // without saving.
            var title = ResourceUtility.LoadString("Config");

            if (TargetCodeInfoSelected == null)
            {
                HsMessageBox.Show(this.destWindow ?? PBoxContext.MainWindow,
                    ResourceUtility.LoadString("tpl_targetCodeIsNull"),
                    title,
                    MessageBoxButton.OK);
                return;
            }
            if (MonitorSelected == null)
            {
                HsMessageBox.Show(this.destWindow ?? PBoxContext.MainWindow,
                    ResourceUtility.LoadString("tpl_monitorIsNull"),
                    title,
                    MessageBoxButton.OK);
                return;
            }

            if (CompareDirectionSelected == null)
            {
                HsMessageBox.Show(this.destWindow ?? PBoxContext.MainWindow,
                    ResourceUtility.LoadString("tpl_compareDirectionIsNull"),
                    title,
                    MessageBoxButton.OK);
                return;
            }
            // A rule is identified by subject code plus monitor number; the exchange of the
            // selection is not part of this match.
            var model = MonitorParamModels.FirstOrDefault(
                        x => x.TargetCode == TargetCodeInfoSelected.ValueInfo
                    && x.MonitorNo.ToString() == MonitorSelected.KeyInfo);
            if (model != null)
            {
                // The template receives four arguments: the target display name, a line break, the
                // monitor display name and another line break.
                var msg = string.Format(ResourceUtility.LoadString("m_configConfirmTmp"),
                    TargetCodeInfoSelected.DisplayName,
                    "\r\n",
                    MonitorSelected.DisplayName,
                    "\r\n");
                // On OK the existing rule is changed in place, and its exchange, target and
                // monitor number stay as they were. Cancel returns before UpdateConfigs, so
                // nothing is saved.
                if (HsMessageBox.Show(this.destWindow ?? PBoxContext.MainWindow, msg, title, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    model.CompareDirection = System.Convert.ToInt32(CompareDirectionSelected.KeyInfo);
                    model.ThresholdValue = System.Convert.ToDouble(ThresholdValue);
                    model.AlertColor = new SolidColorBrush(AlertColor);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A new rule copies the exchange from KeyInfo and the subject code from ValueInfo,
                // and parses the monitor and direction keys to integers.
                var newMonitorParamModel = new MonitorParamModel();
                newMonitorParamModel.ExchangeID = TargetCodeInfoSelected.KeyInfo;
                newMonitorParamModel.TargetCode = TargetCodeInfoSelected.ValueInfo;
                newMonitorParamModel.MonitorNo = System.Convert.ToInt32(MonitorSelected.KeyInfo);
                newMonitorParamModel.CompareDirection = System.Convert.ToInt32(CompareDirectionSelected.KeyInfo);
                newMonitorParamModel.ThresholdValue = System.Convert.ToDouble(ThresholdValue);
                newMonitorParamModel.AlertColor = new SolidColorBrush(AlertColor);
                MonitorParamModels.Add(newMonitorParamModel);
            }

            // Reached after either a confirmed update or an add, so both paths persist the full
            // list.
            UpdateConfigs();
        }

        /// <summary>
        /// 删除监控参数
        /// </summary>
        private void DeleteMonitorParam(MonitorParamModel model)
        {
            // If the rule is not in the list, Remove changes nothing, but the unchanged list is
            // still saved again.
            MonitorParamModels.Remove(model);
            UpdateConfigs();
        }


        /// <summary>
        /// 监控参数列表改变时
        /// </summary>
        private void GridMonitorSelectedChange()
        {
            // A null selection, such as when the grid clears it, leaves all editing fields
            // untouched.
            if (MonitorParamModelSelected != null)
            {
                var selectedModel = MonitorParamModelSelected;

                // Here both the exchange and the subject code must match. If no item matches, the
                // selection becomes null and a later add is refused.
                TargetCodeInfoSelected = TargetCodeInfos.FirstOrDefault(x => x.KeyInfo == selectedModel.ExchangeID
                    && x.ValueInfo == selectedModel.TargetCode);

                // Looked up by the integer's text form, so a number with no matching key leaves
                // the selection null.
                MonitorSelected = Monitors.FirstOrDefault(x => x.KeyInfo == selectedModel.MonitorNo.ToString());
                CompareDirectionSelected = CompareDirections.FirstOrDefault(x => x.KeyInfo == selectedModel.CompareDirection.ToString());

                // The double threshold is converted back to decimal for the editing field.
                ThresholdValue = System.Convert.ToDecimal(selectedModel.ThresholdValue);

                // Only the brush's color is copied, so later edits do not touch the stored brush.
                AlertColor = selectedModel.AlertColor.Color;
            }

        }

        /// <summary>
        /// 初始化监控参数
        /// </summary>
        private void InitMonitorParamModels()
        {
            // Saved rules arrive as a keyed collection; only its values are added, in the order
            // the collection enumerates them.
            var payModels = MtObjectLocator.GetOrDefault<StaticModel>().GetGlobalMonitorParams();
            payModels.Values.ToList().ForEach(a =>
            {
                MonitorParamModels.Add(a);
            });
        }

        /// <summary>
        /// 更新配置数据
        /// </summary>
        private void UpdateConfigs()
        {
            // The shared rule set is replaced with a snapshot of the current list first, then
            // written to XML, so the file reflects this replacement.
            MtObjectLocator.GetOrDefault<StaticModel>().SetGlobalMonitorParams(MonitorParamModels.ToList());
            MtObjectLocator.GetOrDefault<StaticModel>().SaveMonitorParams2Xml();
        }

        #endregion

    }
}
