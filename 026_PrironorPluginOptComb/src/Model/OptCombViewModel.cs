/*
 * Lets the user pick option legs from the bound account's positions, shows the largest amount the
 * server allows for them, and sends a combination request. QryPosition runs when BindUserBase
 * changes or on the exchange and refresh commands, and fills PositionList and ContractList from
 * ClientService's held positions. Choosing legs runs GetCombMaxOrderVolume, whose reply reaches
 * RspQryCombVolumeRecv and sets StrMaxAmount. ReqComb sends a request built from the same
 * CombInstrumentID string. RspCombActionInsertRecv reloads positions and the maximum after a
 * success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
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
    /// 期权组合: picks two option legs (one for ZBD) from the account's positions and sends a
    /// combination request (CombDirection '0') through ClientService.ReqCombActionInsert.
    /// </summary>
    public class OptCombViewModel : ViewModelBase
    {
        private const int ReqId = -10112;
        private const int VolumeReqId = 9000101;
        /// <summary>
        /// Created with the view model, so it holds the synchronization context of the thread that
        /// constructs it.
        /// </summary>
        private readonly UiThread uiThread = new UiThread();

        private UserBase _BindUserBase;
        public UserBase BindUserBase
        {
            get { return _BindUserBase; }
            set
            {
                // Only a real change reloads positions, and assigning the same account again does
                // nothing. Positions are reloaded before the change is announced, so bindings see
                // the new lists.
                if (_BindUserBase != value)
                {
                    _BindUserBase = value;
                    QryPosition();
                    OnPropertyChanged("BindUserBase");
                }
            }
        }

        public ObservableCollection<Exchange> ExchangeCodes
        {
            get { return GetValue(() => ExchangeCodes); }
            set { SetValue(() => ExchangeCodes, value); }
        }

        public Exchange ExchCode
        {
            get { return GetValue(() => ExchCode); }
            set { SetValue(() => ExchCode, value); }
        }

        public ObservableCollection<CombStrategy> CombStrategyList
        {
            get { return GetValue(() => CombStrategyList); }
            set { SetValue(() => CombStrategyList, value); }
        }

        public CombStrategy SelectedCombStrategy
        {
            get { return GetValue(() => SelectedCombStrategy); }
            set { SetValue(() => SelectedCombStrategy, value); }
        }

        /// <summary>The account's option positions on the chosen exchange.</summary>
        public ObservableCollection<RspQryHold> PositionList
        {
            get { return GetValue(() => PositionList); }
            set { SetValue(() => PositionList, value); }
        }

        public ObservableCollection<MtOptCode> ContractList
        {
            get { return GetValue(() => ContractList); }
            set { SetValue(() => ContractList, value); }
        }

        public MtOptCode FirstContract
        {
            get { return GetValue(() => FirstContract); }
            set { SetValue(() => FirstContract, value); }
        }

        public MtOptCode SecondContract
        {
            get { return GetValue(() => SecondContract); }
            set { SetValue(() => SecondContract, value); }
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

        public OptCombViewModel()
        {
            ExchangeCodes = new ObservableCollection<Exchange>();
            CombStrategyList = new ObservableCollection<CombStrategy>();
            PositionList = new ObservableCollection<RspQryHold>();
            ContractList = new ObservableCollection<MtOptCode>();
            StrMaxAmount = "<=0";
            EntrustAmount = 1;
            // The first exchange added is the default choice, so QryPosition filters by it until
            // the user picks another.
            ExchangeCodes.Add(new Exchange { ExchangeID = "10", ExchangeName = ResourceUtility.LoadString("strSH") });
            ExchangeCodes.Add(new Exchange { ExchangeID = "20", ExchangeName = ResourceUtility.LoadString("strSZ") });
            ExchCode = ExchangeCodes.FirstOrDefault();
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "CNSJC", CombStrategyName = ResourceUtility.LoadString("strCNSJC") });
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "PXSJC", CombStrategyName = ResourceUtility.LoadString("strPXSJC") });
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "CXSJC", CombStrategyName = ResourceUtility.LoadString("strCXSJC") });
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "PNSJC", CombStrategyName = ResourceUtility.LoadString("strPNSJC") });
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "KS", CombStrategyName = ResourceUtility.LoadString("strKS") });
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "KKS", CombStrategyName = ResourceUtility.LoadString("strKKS") });
            // ZBD is the one strategy that takes a single leg, and CombInstrumentID treats it
            // apart from the others.
            CombStrategyList.Add(new CombStrategy { CombStrategyCode = "ZBD", CombStrategyName = ResourceUtility.LoadString("strZBD") });
            SelectedCombStrategy = CombStrategyList.FirstOrDefault();

            // The split screen subscribes to the same ClientService events. RequestID, and for
            // volume replies CombDirection '0', keep its replies out of this view model.
            ClientService.GetInstance().RspCombActionInsertFieldNotify += RspCombActionInsertRecv;
            ClientService.GetInstance().RspQryCombVolumeFieldNotify += RspQryCombVolumeRecv;
        }

        #region 命令
        public ICommand Comb { get { return new RelayCommand<object>(obj => ReqComb()); } }

        public ICommand ExchangeChanged { get { return new RelayCommand(QryPosition); } }

        public ICommand ContractChanged { get { return new RelayCommand(GetCombMaxOrderVolume); } }

        public ICommand RefreshCommand { get { return new RelayCommand(QryPosition); } }
        #endregion

        internal void Loading()
        {
            // Positions are loaded first, then the maximum. The maximum query does nothing until
            // both legs are chosen, or leg 1 for ZBD.
            QryPosition();
            GetCombMaxOrderVolume();
        }

        /// <summary>
        /// 刷新持仓: option positions of the account on the chosen exchange, and their codes as
        /// the leg lists.
        /// </summary>
        public void QryPosition()
        {
            // Both lists are cleared before the account check, so a null account leaves the screen
            // empty.
            PositionList.Clear();
            ContractList.Clear();
            if (BindUserBase == null)
                return;
            var holds = ClientService.GetInstance().GetHoldByUserBase(BindUserBase) ?? new List<RspQryHold>();
            // Only rows with a positive HoldAmount on the chosen exchange are kept. When no
            // exchange is chosen, every exchange passes.
            foreach (var hold in holds.Where(h => h.HoldAmount > 0 && (ExchCode == null || h.ExchangeType == ExchCode.ExchangeID)))
            {
                PositionList.Add(hold);
                // A code held in several rows is listed once as a leg: two rows for code C give
                // two PositionList entries but one ContractList entry.
                if (!ContractList.Any(c => c.Code == hold.EntrustCode))
                    ContractList.Add(new MtOptCode { Code = hold.EntrustCode, Name = hold.CodeName, ExchangeID = hold.ExchangeType });
            }
            // A chosen leg that the rebuilt list does not contain is cleared. CombInstrumentID
            // then returns null, and no request can use that leg.
            if (FirstContract != null && !ContractList.Contains(FirstContract))
                FirstContract = null;
            if (SecondContract != null && !ContractList.Contains(SecondContract))
                SecondContract = null;
        }

        /// <summary>The legs as the server takes them: "leg1&amp;leg2", or leg 1 alone for ZBD.</summary>
        public string CombInstrumentID()
        {
            // Example: legs A and B give "A&B", while ZBD sends only A and ignores B. With leg 1
            // missing, or leg 2 missing outside ZBD, the result is null, which stops both the
            // volume query and ReqComb.
            if (FirstContract == null)
                return null;
            if (SelectedCombStrategy?.CombStrategyCode == "ZBD")
                return FirstContract.Code;
            return SecondContract == null ? null : FirstContract.Code + "&" + SecondContract.Code;
        }

        /// <summary>查询最大可组合数量</summary>
        public void GetCombMaxOrderVolume()
        {
            string instrument = CombInstrumentID();
            if (BindUserBase == null || instrument == null || SelectedCombStrategy == null)
                return;
            // The exchange comes from leg 1, and both legs come from the same exchange-filtered
            // ContractList. CombDirection '0' marks a combination query, which the reply handler
            // checks.
            var req = new ReqQryCombVolumeField
            {
                ExchangeID = FirstContract.ExchangeID,
                InstrumentID = instrument,
                CombStrategyID = SelectedCombStrategy.CombStrategyCode,
                CombDirection = '0',
                RequestID = VolumeReqId
            };
            ClientService.GetInstance().ReqQryCombVolume(req, BindUserBase);
        }

        public void RspQryCombVolumeRecv(RspQryCombVolumeField rsp)
        {
            // Replies to other requests are dropped, and so are split-direction replies on the
            // shared event.
            if (rsp == null || rsp.RequestID != VolumeReqId || rsp.CombDirection != '0')
                return;
            // A failed query shows "<=0" whatever legs are chosen.
            if (rsp.ErrorNo != 0)
            {
                NLogger.LogSysError(string.Format("获取组合最大可以交易数量查询失败  ErrorNo: {0} ErrorInfo:{1}", rsp.ErrorNo, rsp.ErrorInfo), "");
                StrMaxAmount = "<=0";
                return;
            }
            // A reply for legs chosen earlier is not shown: if the legs are now A and C, a late
            // reply for "A&B" leaves StrMaxAmount as it was. A matching reply with
            // MaxOrderVolumeUnit 5 shows "<=5".
            if (rsp.InstrumentID == CombInstrumentID())
                StrMaxAmount = string.Format("<={0}", rsp.MaxOrderVolumeUnit);
        }

        /// <summary>组合: sends the combination request for the chosen legs and amount.</summary>
        public int ReqComb()
        {
            string instrument = CombInstrumentID();
            // Returns -1 without sending when the account, the full leg string or the strategy is
            // missing, or when the amount is under 1. Otherwise it returns the result of
            // ReqCombActionInsert.
            if (BindUserBase == null || instrument == null || SelectedCombStrategy == null || EntrustAmount < 1)
                return -1;
            var req = new ReqCombActionInsertField
            {
                ExchangeID = FirstContract.ExchangeID,
                InstrumentID = instrument,
                CombStrategyID = SelectedCombStrategy.CombStrategyCode,
                CombDirection = '0',        // 组合
                OrderVolume = EntrustAmount,
                HedgeType = '0',            // 投机
                SecondHedgeType = '0',
                RequestID = ReqId
            };
            NLogger.LogBusiBasic(string.Format("组合 {0} {1} {2}", req.CombStrategyID, req.InstrumentID, req.OrderVolume), "");
            return ClientService.GetInstance().ReqCombActionInsert(req, BindUserBase);
        }

        public void RspCombActionInsertRecv(RspCombActionInsertField rsp)
        {
            if (rsp == null || rsp.RequestID != ReqId)
                return;
            // A success re-reads positions and the maximum on the view model's thread, because
            // both change bound collections and properties.
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("[组合成功]合约 " + rsp.InstrumentID + " 组合编号 " + rsp.CombOrderSysID, "");
                uiThread.Run(() => { QryPosition(); GetCombMaxOrderVolume(); });
            }
            else
            {
                // On failure the lists and selections stay as they are, and only a sound and a log
                // entry report it.
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError("[组合失败]合约 " + rsp.InstrumentID + " 错误信息 " + rsp.ErrorInfo, "");
            }
        }
    }

    /// <summary>
    /// Runs screen updates on the thread that made the view model (the UI thread's
    /// synchronization context), or at once where there is none.
    /// </summary>
    internal sealed class UiThread
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public void Run(Action action)
        {
            // Runs the action inline when there is no context or the caller is already on it.
            // Otherwise Post queues it and returns at once, so the action runs later and the
            // caller does not wait.
            if (context == null || context == SynchronizationContext.Current)
                action();
            else
                context.Post(_ => action(), null);
        }
    }
}
