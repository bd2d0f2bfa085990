/*
 * Keeps the hedging-underlying list for the group currently selected in the option group trade
 * container. It also resets every group's hedging entries when the option class changes.
 * SetContainer wires up the class-change event and loads the list on the UI thread. After a
 * rebuild or a reset, the hedging setting region is told to update.
 */
using HSUCF.Core;
using System;
using Application = System.Windows.Application;
using System.Collections.ObjectModel;
using System.Windows;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 对冲合约监控
    /// </summary>
    public class OTHedgingUnderlyingMonitor : Region
    {
        /// <summary>
        /// 对冲标的代码集合
        /// </summary>
        public ObservableCollection<OTHedgingUnderlyingCode> UnderlyingCodeInfos
        {
            get { return GetValue(() => UnderlyingCodeInfos); }
            set { SetValue(() => UnderlyingCodeInfos, value); }
        }
        /// <summary>
        /// 更新对冲标的代码
        /// </summary>
        public void UpdateHedgingUnderlyingCode()
        {
            GetHedgingUnderlyingCode();
            (Container as OptionGroupTrade).GroupHedgingSettingRegion.UpdateUnderlyingCode();
        }
        /// <summary>
        /// 获取对冲标的代码集合及方向
        /// </summary>
        /// <returns></returns>
        public void GetHedgingUnderlyingCode()
        {
            try
            {
                // Clearing first means the following assignment is a change from null even when
                // the group returns the same collection instance. The result stays null when there
                // is no monitor region or no selected group.
                UnderlyingCodeInfos = null;
                UnderlyingCodeInfos = (Container as OptionGroupTrade).GroupMonitorRegion?.GroupManager.SelectedGroupItem?.GetHaveHoldHedgingUnderlyingCode();
            }
            catch (Exception ex)
            {
                // Any failure, including a container that is not an OptionGroupTrade, is only
                // logged, and the list stays null.
                UcfContext.LogDebug("对冲监控异常：" + ex.Message + "\n" + ex.Source);
            }
        }

        /// <summary>
        /// 期权类别切换清空对冲标的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="optionClass"></param>
        private void OptionManagerOnOnOptionClassChange(object sender, OTOptionClass optionClass)
        {
            // A null class also clears the current hedge state.
            ClearHedgingUnderlying();
        }
        /// <summary>
        /// 期权类别切换清空对冲标的
        /// </summary>
        public void ClearHedgingUnderlying()
        {
            try
            {
                // Every group is reset, not just the selected one. Each group's list is emptied
                // and refilled with one new entry per underlying code of the current option class,
                // each with zero holdings and no direction, and then the group clears its own
                // hedging info. A group whose list is null gets no entries. The monitor's own list
                // is set to null rather than rebuilt, and any exception is swallowed.
                OTHedgingUnderlyingCode hedgingCode = null;
                if (UnderlyingCodeInfos != null)
                {
                    UnderlyingCodeInfos = null;
                }
                (Container as OptionGroupTrade).GroupMonitorRegion.GroupManager.GroupsList.ForEach(q =>
                {
                    q.UnderlyingCodeInfos?.Clear();
                    var selOptionClass = ((OptionGroupTrade)Container).OptionManager.SelOptionClass;
                    selOptionClass?.UnderlyingCodes?.ForEach(p =>
                    {
                        hedgingCode = new OTHedgingUnderlyingCode
                        {
                            SubjectCode = p.SubjectCode,
                            UnderlyingCode = p,
                            OptionClass = selOptionClass
                        };
                        q.UnderlyingCodeInfos?.Add(hedgingCode);
                    });
                    q.ClearHedgingInfo();
                });
                (Container as OptionGroupTrade).GroupHedgingSettingRegion.UpdateUnderlyingCode();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #region Override方法
        /// <summary>
        /// 设置容器
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            // The base call runs first so that Container is available below. Removing the handler
            // before adding it stops a repeated SetContainer from subscribing twice.
            base.SetContainer(container);
            var groupTrade = (OptionGroupTrade)Container;

            if (groupTrade.OptionManager != null)
            {
                groupTrade.OptionManager.OnOptionClassChange -= OptionManagerOnOnOptionClassChange;
                groupTrade.OptionManager.OnOptionClassChange += OptionManagerOnOnOptionClassChange;
            }

            // Dispatcher.Invoke runs the load synchronously on the UI thread, so the caller waits
            // until the list has been read.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                GetHedgingUnderlyingCode();
            }));
        }
        #endregion

    }
}
