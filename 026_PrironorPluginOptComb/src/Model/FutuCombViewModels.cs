/*
 * Provides two futures combination screens that share one insert call. FutuCombViewModel lists the
 * combinations the chosen futures account may form. Choosing an account clears the list and sends
 * a query; answers arrive one by one through a ClientService event and are added on the UI thread.
 * ReqComb then sends the selected one as a combine request. FutuSplitViewModel lists the account's
 * combined holds from ClientService's cache, reloads on each comb-hold push, and ReqSplit sends a
 * split request for the selected hold. Both listen to one insert-response event and tell their own
 * answers apart by RequestID.
 */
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
    /// 期货组合: the chosen futures account's arbitrage combinations (ReqCombActionInstrument)
    /// are offered as previews; the chosen one is combined (CombDirection '0').
    /// </summary>
    public class FutuCombViewModel : ViewModelBase
    {
        /// <summary>
        /// Tags combine requests. RspCombActionInsertRecv ignores any response with another id,
        /// such as the split screen's -10116.
        /// </summary>
        private const int ReqId = -10115;
        /// <summary>
        /// Tags the preview query so RspCombActionInstrumentRecv can skip answers to other queries
        /// of the same kind.
        /// </summary>
        private const int PreviewReqId = 9000105;
        /// <summary>
        /// Collection changes made from the response handler are run through this.
        /// </summary>
        private readonly UiThread uiThread = new UiThread();

        public ObservableCollection<UserBase> BindUserBases
        {
            get { return GetValue(() => BindUserBases); }
            set { SetValue(() => BindUserBases, value); }
        }

        private UserBase _BindUserBase;
        public UserBase BindUserBase
        {
            get { return _BindUserBase; }
            set
            {
                // Setting the same account again sends no new query. The query goes out before the
                // change is announced.
                if (_BindUserBase != value)
                {
                    _BindUserBase = value;
                    QryCombPreviews();
                    OnPropertyChanged("BindUserBase");
                }
            }
        }

        public ObservableCollection<RspQryCombActionInstrumentField> CombinePreviews
        {
            get { return GetValue(() => CombinePreviews); }
            set { SetValue(() => CombinePreviews, value); }
        }

        public RspQryCombActionInstrumentField SelectedPreview
        {
            get { return GetValue(() => SelectedPreview); }
            set { SetValue(() => SelectedPreview, value); }
        }

        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        public FutuCombViewModel()
        {
            CombinePreviews = new ObservableCollection<RspQryCombActionInstrumentField>();
            // A null account list from ClientService gives an empty list rather than a null
            // source.
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiFutu) ?? new List<UserBase>());
            // 1 is the smallest volume ReqComb accepts.
            EntrustAmount = 1;
            // The preview handler acts only on PreviewReqId answers, and the insert handler only
            // on ReqId.
            ClientService.GetInstance().RspQryCombActionInstrumentFieldNotify += RspCombActionInstrumentRecv;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionInsertRecv;
        }

        public ICommand Comb { get { return new RelayCommand(() => ReqComb()); } }

        public ICommand RefreshCommand { get { return new RelayCommand(QryCombPreviews); } }

        /// <summary>查询账户可用的套利组合</summary>
        public void QryCombPreviews()
        {
            // Clearing the list and selection first keeps the previous account's previews from
            // being combined under the new account. With no account the list stays empty.
            CombinePreviews.Clear();
            SelectedPreview = null;
            if (BindUserBase == null)
                return;
            // Only the request is sent here; the previews come back later through
            // RspCombActionInstrumentRecv.
            ClientService.GetInstance().ReqCombActionInstrument(new ReqCombActionInstrumentField { RequestID = PreviewReqId, AccountID = BindUserBase.AccountID }, BindUserBase);
        }

        public void RspCombActionInstrumentRecv(RspQryCombActionInstrumentField rsp)
        {
            // Answers that carry an error, another request id or no instrument are dropped.
            if (rsp == null || rsp.RequestID != PreviewReqId || rsp.ErrorNo != 0 || string.IsNullOrEmpty(rsp.InstrumentID))
                return;
            uiThread.Run(() =>
            {
                // A preview counts as the same when instrument, strategy and direction all match,
                // so a repeated query or answer adds no second row.
                if (!CombinePreviews.Any(p => p.InstrumentID == rsp.InstrumentID && p.CombStrategyID == rsp.CombStrategyID && p.Direction == rsp.Direction))
                    CombinePreviews.Add(rsp);
            });
        }

        /// <summary>组合</summary>
        public int ReqComb()
        {
            // The selection is read once so the checks and the request use the same preview even
            // if it changes.
            var preview = SelectedPreview;
            // -1 means nothing was sent: there is no account, no preview, or a volume below 1.
            if (BindUserBase == null || preview == null || EntrustAmount < 1)
                return -1;
            // Strategy, instrument, exchange and direction come from the preview. CombDirection
            // '0' asks to combine, with both hedge types set to '0'.
            var req = new ReqCombActionInsertField
            {
                ExchangeID = preview.ExchangeID,
                InstrumentID = preview.InstrumentID,
                CombStrategyID = preview.CombStrategyID,
                CombDirection = '0',
                Direction = preview.Direction,
                OrderVolume = EntrustAmount,
                HedgeType = '0',
                SecondHedgeType = '0',
                RequestID = ReqId
            };
            NLogger.LogBusiBasic(string.Format("期货组合 {0} {1} {2}", req.CombStrategyID, req.InstrumentID, req.OrderVolume), "");
            // The value returned is whatever ReqCombActionInsert returns; the outcome arrives
            // later through RspCombActionInsertRecv.
            return ClientService.GetInstance().ReqCombActionInsert(req, BindUserBase);
        }

        public void RspCombActionInsertRecv(RspCombActionInsertField rsp)
        {
            if (rsp == null || rsp.RequestID != ReqId)
                return;
            // ErrorNo 0 is success and is only logged. Any other value also plays the failure
            // sound.
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("[组合成功]合约 " + rsp.InstrumentID, "");
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError("[组合失败]合约 " + rsp.InstrumentID + " 错误信息 " + rsp.ErrorInfo, "");
            }
        }
    }

    /// <summary>
    /// 期货拆分: the chosen account's combined holds (ClientService's comb-hold cache) can be split
    /// (CombDirection '1').
    /// </summary>
    public class FutuSplitViewModel : ViewModelBase
    {
        /// <summary>
        /// Tags split requests, distinct from the combine screen's -10115 on the shared response
        /// event.
        /// </summary>
        private const int ReqId = -10116;
        private readonly UiThread uiThread = new UiThread();

        public ObservableCollection<UserBase> BindUserBases
        {
            get { return GetValue(() => BindUserBases); }
            set { SetValue(() => BindUserBases, value); }
        }

        private UserBase _BindUserBase;
        public UserBase BindUserBase
        {
            get { return _BindUserBase; }
            set
            {
                if (_BindUserBase != value)
                {
                    _BindUserBase = value;
                    QryCombHolds();
                    OnPropertyChanged("BindUserBase");
                }
            }
        }

        public ObservableCollection<RspCombHold> CombineHolds
        {
            get { return GetValue(() => CombineHolds); }
            set { SetValue(() => CombineHolds, value); }
        }

        public RspCombHold SelectedCombHold
        {
            get { return GetValue(() => SelectedCombHold); }
            set { SetValue(() => SelectedCombHold, value); }
        }

        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        public FutuSplitViewModel()
        {
            CombineHolds = new ObservableCollection<RspCombHold>();
            // Uses the same account source as the combine screen, limited to futures accounts.
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetUserBasesByBusiType(BusiType.BusiFutu) ?? new List<UserBase>());
            EntrustAmount = 1;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionInsertRecv;
            // Every comb-hold push reloads the whole list from the cache on the UI thread,
            // whatever its isLast flag.
            ClientService.GetInstance().RspExchCombHoldNotify += (hold, isLast) => uiThread.Run(QryCombHolds);
        }

        public ICommand Split { get { return new RelayCommand(() => ReqSplit()); } }

        public ICommand RefreshCommand { get { return new RelayCommand(QryCombHolds); } }

        /// <summary>组合持仓 of the account, those with an amount left.</summary>
        public void QryCombHolds()
        {
            // The selection is kept across the reload only if the new list still contains it by
            // Equals; otherwise it is cleared.
            var selected = SelectedCombHold;
            CombineHolds.Clear();
            if (BindUserBase == null)
                return;
            // Holds with no amount left are left out.
            foreach (var hold in (ClientService.GetInstance().GetCombHoldByUserBase(BindUserBase) ?? new List<RspCombHold>()).Where(h => h.HoldAmount > 0))
                CombineHolds.Add(hold);
            SelectedCombHold = CombineHolds.Contains(selected) ? selected : null;
        }

        /// <summary>拆分</summary>
        public int ReqSplit()
        {
            var hold = SelectedCombHold;
            // Returns -1 without sending when the account or hold is missing or the volume is
            // below 1.
            if (BindUserBase == null || hold == null || EntrustAmount < 1)
                return -1;
            // The hold's exchange, code and side fill the request. CombDirection '1' asks to
            // split, and the hold's hedge type fills both hedge fields.
            var req = new ReqCombActionInsertField
            {
                ExchangeID = hold.ExchangeType,
                InstrumentID = hold.EntrustCode,
                CombDirection = '1',
                Direction = hold.EntrustBs,
                OrderVolume = EntrustAmount,
                HedgeType = hold.HedgeType,
                SecondHedgeType = hold.HedgeType,
                RequestID = ReqId
            };
            NLogger.LogBusiBasic(string.Format("期货拆分 {0} {1}", req.InstrumentID, req.OrderVolume), "");
            // The outcome comes back through RspCombActionInsertRecv, filtered by this view's
            // ReqId.
            return ClientService.GetInstance().ReqCombActionInsert(req, BindUserBase);
        }

        public void RspCombActionInsertRecv(RspCombActionInsertField rsp)
        {
            if (rsp == null || rsp.RequestID != ReqId)
                return;
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("[拆分成功]合约 " + rsp.InstrumentID, "");
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError("[拆分失败]合约 " + rsp.InstrumentID + " 错误信息 " + rsp.ErrorInfo, "");
            }
        }
    }
}
