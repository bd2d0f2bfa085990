/*
 * Edits risk monitor thresholds for one option class and each of its expirations, then writes them
 * back onto those objects. LoadOptionClass must run first: it sets the class and fills MonthList
 * with the class followed by its expirations. On first load it also creates one settings object
 * per expiration. Selecting a list entry through SelectedChangedCommand shows that entry's
 * settings as SelectItem, creating them if needed. OnOK copies every cached settings object onto
 * its key, rebuilds the expire-days parameters and saves the settings in MonthSettingList.
 * ApplySettings later replays MonthSettingList onto the class by matching names.
 */
using System;
using System.Collections.Generic;
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SELLAFEN;
using SELLAFEN.OptionRiskManager;
using HSUCF.WPF.Core;
using Newtonsoft.Json;

namespace OptionRiskManagerCommon.ViewModel
{
    internal class MonthRiskParamEditor : Editor
    {
        private ObservableCollection<object> monthList;
        /// <summary>
        /// Keyed by the OROptionClass or OROptionExpiration object itself. Entries are added by
        /// LoadOptionClass or lazily by SelectMonth.
        /// </summary>
        private Dictionary<object, RiskMonitorSettings> monthSettings;
        [JsonProperty("ICE1A6HYxM")]
        public List<RiskMonitorSettings> MonthSettingList;
        private OROptionClass optionClass;

        [JsonIgnore]
        public ObservableCollection<object> MonthList
        {
            get { return monthList; }
            set { monthList = value; }
        }

        /// <summary>
        /// When this already has a value, LoadOptionClass keeps it and skips seeding monthSettings.
        /// </summary>
        public Int32? ExpireDaySet
        {
            get { return GetValue(() => ExpireDaySet); }
            set { SetValue(() => ExpireDaySet, value); }
        }

        [JsonIgnore]
        public RiskMonitorSettings SelectItem
        {
            get { return GetValue(() => SelectItem); }
            set { SetValue(() => SelectItem, value); }
        }

        private OROptionClass GetOptionClass()
        {
            return optionClass;
        }

        private void SetOptionClass(OROptionClass e)
        {
            optionClass = e;
        }

        /// <summary>
        /// Any exception is swallowed, which leaves SelectItem unchanged. The class object is never
        /// seeded by LoadOptionClass, so its settings exist only after it has been selected once.
        /// </summary>
        private void SelectMonth(dynamic item)
        {
            try
            {
                if (!monthSettings.ContainsKey(item))
                {
                    RiskMonitorSettings e = new RiskMonitorSettings();
                    e.Name = item.Name;
                    e.InitializeFromRiskDataMonitor(item);
                    monthSettings[item] = e;
                }
                SelectItem = monthSettings[item];
            }
            catch
            {
            }
        }

        public void LoadOptionClass(OROptionClass e)
        {
            MonthList = new ObservableCollection<object>();
            MonthList.Add(e);
            // The class is added first, so it sits at the top of the list above its expirations.
            e.OptionExpirations.ForEach(delegate(OROptionExpiration e1)
            {
                MonthList.Add(e1);
            });
            SetOptionClass(e);
            if (!ExpireDaySet.HasValue)
            {
                ExpireDaySet = GetOptionClass().ExpireTradeDaysSet.Value;
                foreach (OROptionExpiration item in e.OptionExpirations)
                {
                    RiskMonitorSettings e2 = new RiskMonitorSettings();
                    e2.Name = item.ClassName;
                    e2.InitializeFromRiskDataMonitor(item);
                    // Add throws on a duplicate key. This only runs while ExpireDaySet is null, so
                    // repeat loads normally skip it.
                    monthSettings.Add(item, e2);
                }
            }
        }

        [JsonIgnore]
        public ICommand SelectedChangedCommand
        {
            // A new RelayCommand is built on every read of the property.
            get { return new RelayCommand<object>(OnSelectedChanged); }
        }

        public override bool Validate()
        {
            return base.Validate();
        }

        public void ApplySettings()
        {
            foreach (RiskMonitorSettings item in MonthSettingList)
            {
                // The class is matched first, and continue keeps it from also being searched among
                // the expirations. Names that match nothing are ignored.
                if (item.Name == GetOptionClass().ClassName)
                {
                    CopyValue(item, GetOptionClass());
                    continue;
                }
                OROptionExpiration oROptionExpiration = GetOptionClass()
                    .OptionExpirations.FirstOrDefault((OROptionExpiration e) => e.ClassName == item.Name);
                if (oROptionExpiration != null)
                {
                    CopyValue(item, oROptionExpiration);
                }
            }
            GetOptionClass().ExpireTradeDaysSet = CreateExpireDaysParam();
            foreach (OROptionExpiration item2 in GetOptionClass().OptionExpirations)
            {
                // Each expiration gets its own new parameter object rather than a shared one.
                // UpdateTradeDays runs after the assignment so it sees the new value.
                item2.ExpireTradeDaysSet = CreateExpireDaysParam();
                item2.UpdateTradeDays();
            }
        }

        protected override void OnOK()
        {
            try
            {
                if (base.Validate())
                {
                    foreach (KeyValuePair<object, RiskMonitorSettings> item in monthSettings)
                    {
                        CopyValue(item.Value, item.Key);
                    }
                    GetOptionClass().ExpireTradeDaysSet = CreateExpireDaysParam();
                    foreach (OROptionExpiration item2 in GetOptionClass().OptionExpirations)
                    {
                        item2.ExpireTradeDaysSet = CreateExpireDaysParam();
                        item2.UpdateTradeDays();
                    }
                    // This snapshot is what ApplySettings replays later.
                    MonthSettingList = Enumerable.ToList(monthSettings.Values);
                    // Reached only when validation passes and nothing throws. On an exception the
                    // error is logged and shown, and the dialog stays open, although copies made
                    // before the failure remain applied.
                    base.DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                SELLAFEN.SELLAFENUserContext.Logger.LogError(ex.ToString(), null);
                MessageBox.Show(ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// target is dynamic, so one method serves both the class and an expiration. Any failure is
        /// swallowed, which can leave the six parameters only partly copied.
        /// </summary>
        private void CopyValue(RiskMonitorSettings e, dynamic target)
        {
            try
            {
                target.Delta.CopyValue(e.Delta);
                target.Vega.CopyValue(e.Vega);
                target.Theta.CopyValue(e.Theta);
                target.Gamma.CopyValue(e.Gamma);
                target.MoneyDelta.CopyValue(e.MoneyDelta);
                target.MoneyGamma.CopyValue(e.MoneyGamma);
            }
            catch
            {
            }
        }

        /// <summary>
        /// For example, ExpireDaySet = 5 gives Value 5 with NeedWarning true, while null gives
        /// Value null with NeedWarning false.
        /// </summary>
        private ORRiskMonitorParamBase<Int32> CreateExpireDaysParam()
        {
            ORRiskMonitorParamBase<Int32> obj = new ORRiskMonitorParamBase<int>();
            obj.Value = ExpireDaySet;
            obj.NeedWarning = ExpireDaySet.HasValue;
            obj.EqualValue = 0;
            obj.CompareType = SELLAFENCompareEnum.Less;
            return obj;
        }

        public MonthRiskParamEditor()
        {
            monthSettings = new Dictionary<object, RiskMonitorSettings>();
            MonthSettingList = new List<RiskMonitorSettings>();
        }

        private void OnSelectedChanged(object e)
        {
            // The cast makes the dictionary lookup and member access in SelectMonth bind at
            // runtime to the selected object's actual type.
            SelectMonth((dynamic)e);
        }
    }
}
