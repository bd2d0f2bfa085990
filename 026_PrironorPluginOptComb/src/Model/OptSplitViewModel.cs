/*
 * Lists the bound account's combined option positions, shows the largest splittable amount for the
 * selected one, and sends split requests. GetCombPosition asks the server for combined positions.
 * Each reply reaches RspQryPositionCombineDetailRecv, which keeps every position in
 * AllPositionCombList and shows the current account's non-empty ones in SplitPositionCombList.
 * Changing BindUserBase rebuilds the shown list from that cache without a new query. A successful
 * split triggers a fresh position query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 期权拆分: lists the account's combined positions (combine-detail query) and sends split
    /// requests (CombDirection '1'). With several rows ticked each is split whole; otherwise the
    /// ticked or selected row is split by the entered amount.
    /// </summary>
    public class OptSplitViewModel : ViewModelBase
    {
        /// <summary>
        /// Replies on the shared ClientService events are matched to these ids. The combination
        /// screen uses its own ids and CombDirection '0', so replies do not cross between the two
        /// screens.
        /// </summary>
        private const int ReqId = -10113;
        private const int PositionReqId = 9000103;
        private const int VolumeReqId = 9000104;
        private readonly UiThread uiThread = new UiThread();

        /// <summary>Every combined position received, including empty ones and other accounts'.</summary>
        public List<OptPositionCombInfo> AllPositionCombList = new List<OptPositionCombInfo>();

        private UserBase _BindUserBase;
        public UserBase BindUserBase
        {
            get { return _BindUserBase; }
            set
            {
                if (_BindUserBase != value)
                {
                    _BindUserBase = value;
                    SwitchAccount();
                    OnPropertyChanged("BindUserBase");
                }
            }
        }

        public ObservableCollection<OptPositionCombInfo> SplitPositionCombList
        {
            get { return GetValue(() => SplitPositionCombList); }
            set { SetValue(() => SplitPositionCombList, value); }
        }

        public OptPositionCombInfo SelectedPositionComb
        {
            get { return GetValue(() => SelectedPositionComb); }
            set { SetValue(() => SelectedPositionComb, value); }
        }

        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        public string StrMaxAmount
        {
            get { return GetValue(() => StrMaxAmount); }
            set { SetValue(() => StrMaxAmount, value); }
        }

        public OptSplitViewModel()
        {
            SplitPositionCombList = new ObservableCollection<OptPositionCombInfo>();
            StrMaxAmount = "<=0";
            EntrustAmount = 1;
            ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify += RspQryPositionCombineDetailRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionInsertRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify += RspQryCombVolumeRecv;
        }

        #region 命令
        public ICommand Split { get { return new RelayCommand(() => ReqSplit()); } }

        public ICommand SelectionChanged { get { return new RelayCommand(GetCombMaxOrderVolume); } }

        public ICommand RefreshCommand { get { return new RelayCommand(GetCombPosition); } }
        #endregion

        internal void Loading()
        {
            GetCombPosition();
        }

        /// <summary>查询组合持仓</summary>
        public void GetCombPosition()
        {
            var req = new ReqQryPositionCombineDetailField { RequestID = PositionReqId };
            int iRet = ClientService.GetInstance().ReqQryPositionCombineDetail(req, BindUserBase);
            // A non-zero return is only logged, and the list keeps whatever it showed.
            if (iRet != 0)
            {
                NLogger.LogSysInfo(string.Format("Split ReqQryPositionCombineDetail rst： {0}", iRet), "");
            }
        }

        public void RspQryPositionCombineDetailRecv(RspQryPositionCombineDetailField obj)
        {
            // Replies without a CombPositionID carry no position and are dropped before any thread
            // switch.
            if (obj == null || string.IsNullOrEmpty(obj.CombPositionID))
                return;
            // The cache and the shown list change on the view model's thread. The lock also keeps
            // SwitchAccount from rebuilding the list in the middle of an update.
            uiThread.Run(() =>
            {
                lock (AllPositionCombList)
                {
                    var old = AllPositionCombList.FirstOrDefault(x => x.CombPositionID == obj.CombPositionID);
                    // A position seen for the first time is copied whole, with its legs taken from
                    // InstrumentID. "A&B" gives A and B, "A" gives A and null, and null gives an
                    // empty leg 1.
                    if (old == null)
                    {
                        old = new OptPositionCombInfo(obj);
                        var codeList = (obj.InstrumentID ?? "").Split('&');
                        old.InstrumentID1 = codeList[0];
                        old.InstrumentID2 = codeList.Length > 1 ? codeList[1] : null;
                        AllPositionCombList.Add(old);
                    }
                    else
                    {
                        // Later replies for the same id change only split volume, available volume
                        // and margin. Every other field stays as the first reply gave it, and the
                        // same object keeps its place in both lists.
                        old.TotalSplitVolume = obj.TotalSplitVolume;
                        old.AvailablePositionVolume = obj.AvailablePositionVolume;
                        old.PositionMargin = obj.PositionMargin;
                    }
                    // Example: a position of the current account whose available volume drops to
                    // zero is removed from view, and if it was selected the selection is cleared.
                    // A position of another account is cached but not shown.
                    bool show = BindUserBase != null && old.AccountID == BindUserBase.AccountID && !old.AvailablePositionVolume.IsZero();
                    if (show && !SplitPositionCombList.Contains(old))
                        SplitPositionCombList.Add(old);
                    else if (!show && SplitPositionCombList.Remove(old) && SelectedPositionComb == old)
                        SelectedPositionComb = null;
                }
            });
        }

        private void SwitchAccount()
        {
            lock (AllPositionCombList)
            {
                // The selection is cleared even when the new account is null, so no split or
                // maximum query can use a row of the old account.
                SplitPositionCombList.Clear();
                SelectedPositionComb = null;
                if (BindUserBase == null)
                    return;
                foreach (var ci in AllPositionCombList.Where(ci => ci.AccountID == BindUserBase.AccountID && !ci.AvailablePositionVolume.IsZero()))
                    SplitPositionCombList.Add(ci);
            }
        }

        /// <summary>查询最大可拆分数量 of the selected combined position.</summary>
        public void GetCombMaxOrderVolume()
        {
            var hold = SelectedPositionComb;
            if (hold == null || BindUserBase == null)
                return;
            // Unlike the combination query, this names the combined position itself, and
            // CombDirection '1' marks it as a split query.
            var req = new ReqQryCombVolumeField
            {
                ExchangeID = hold.ExchangeID,
                InstrumentID = hold.InstrumentID,
                CombStrategyID = hold.CombStrategyID,
                CombPositionID = hold.CombPositionID,
                CombDirection = '1',
                RequestID = VolumeReqId
            };
            ClientService.GetInstance().ReqQryCombVolume(req, BindUserBase);
        }

        public void RspQryCombVolumeRecv(RspQryCombVolumeField rsp)
        {
            if (rsp == null || rsp.RequestID != VolumeReqId || rsp.CombDirection != '1')
                return;
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogSysError(string.Format("获取最大可拆分数量查询失败  ErrorNo: {0} ErrorInfo:{1}", rsp.ErrorNo, rsp.ErrorInfo), "");
                StrMaxAmount = "<=0";
                return;
            }
            // A reply for a position no longer selected is ignored, so a late answer cannot label
            // the new selection. An error still resets the display to "<=0".
            if (SelectedPositionComb?.CombPositionID == rsp.CombPositionID)
                StrMaxAmount = string.Format("<={0}", rsp.MaxOrderVolumeUnit);
        }

        /// <summary>拆分: returns how many split requests were sent.</summary>
        public int ReqSplit()
        {
            if (BindUserBase == null)
                return 0;
            // With two or more ticked rows, each is split by its whole AvailablePositionVolume and
            // EntrustAmount is ignored: ticked rows of 3 and 5 give requests of 3 and 5. With one
            // ticked row, that row is split by EntrustAmount even if another row is selected. With
            // none ticked, the selected row is used. Returns 0 when no row applies or the amount
            // is under 1.
            var ticked = SplitPositionCombList.Where(x => x.Checked).ToList();
            var orders = new List<KeyValuePair<OptPositionCombInfo, double>>();
            if (ticked.Count > 1)
            {
                foreach (var hold in ticked)
                    orders.Add(new KeyValuePair<OptPositionCombInfo, double>(hold, hold.AvailablePositionVolume));
            }
            else
            {
                var hold = ticked.FirstOrDefault() ?? SelectedPositionComb;
                if (hold == null || EntrustAmount < 1)
                    return 0;
                orders.Add(new KeyValuePair<OptPositionCombInfo, double>(hold, EntrustAmount));
            }

            int sent = 0;
            foreach (var order in orders)
            {
                // Both hedge types are set from the row's single HedgeType, and the direction
                // comes from the row.
                var req = new ReqCombActionInsertField
                {
                    ExchangeID = order.Key.ExchangeID,
                    InstrumentID = order.Key.InstrumentID,
                    CombStrategyID = order.Key.CombStrategyID,
                    CombPositionID = order.Key.CombPositionID,
                    CombDirection = '1',        // 拆分
                    OrderVolume = order.Value,
                    HedgeType = order.Key.HedgeType,
                    SecondHedgeType = order.Key.HedgeType,
                    Direction = order.Key.Direction,
                    RequestID = ReqId
                };
                NLogger.LogBusiBasic(string.Format("拆分 {0} {1} {2}", req.CombPositionID, req.InstrumentID, req.OrderVolume), "");
                // Only requests whose send returns 0 are counted, and later rows are still tried
                // after a failed one.
                if (ClientService.GetInstance().ReqCombActionInsert(req, BindUserBase) == 0)
                    sent++;
            }
            return sent;
        }

        public void RspCombActionInsertRecv(RspCombActionInsertField rsp)
        {
            if (rsp == null || rsp.RequestID != ReqId)
                return;
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("[拆分成功]组合持仓 " + rsp.CombPositionID, "");
                // The updated rows arrive through RspQryPositionCombineDetailRecv, which removes a
                // position from view once its available volume becomes zero.
                GetCombPosition();
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError("[拆分失败]组合持仓 " + rsp.CombPositionID + " 错误信息 " + rsp.ErrorInfo, "");
            }
        }
    }
}
