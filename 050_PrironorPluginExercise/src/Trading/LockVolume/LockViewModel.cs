/*
 * Drives a WPF view that queries volumes per underlying instrument and sends lock-insert requests
 * for the selected account. The constructor loads option accounts and wraps two observable
 * collections in filtered collection views. It then subscribes four ClientService notifications
 * and sends the first queries through QueryLockData. Responses arrive as events and are passed to
 * the UI dispatcher. There they merge into LockVolumesDisplayStructs, keyed by account and
 * instrument, or into LockFields, keyed by LockOrderSysID, and each view shows only rows whose
 * AccountID matches BindUserBase. ILock and IUnLock read Code and OpAmount, which DCCommand fills
 * from a clicked row, and ClosedCommand removes the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Trading.Messages;

namespace Trading.LockVolume;

internal class LockViewModel : ViewModelBase
{
    private double txtWidth
    {
        get { return GetValue(() => txtWidth); }
        set { SetValue(() => txtWidth, value); }
    }

    /// <summary>
    /// Default view over LockVolumesDisplayStructs, filtered by FilterLockVolume. The filter reads
    /// BindUserBase only when the view evaluates it, so code that changes rows or the account calls
    /// Refresh on this view.
    /// </summary>
    public ICollectionView LockVolumesView;

    /// <summary>
    /// Filled by ILock and IUnLock, keyed by RequestID. A RequestID already present keeps its first
    /// entry.
    /// </summary>
    private Dictionary<int, ReqLockInsertField> pendingLockRequests; // requestID(key) - field(value)

    private UserBase _BindUserBase;

    private List<UserBase> _BindUserBases;

    /// <summary>
    /// Reached through GetLockFieldsView and SetLockFieldsView. The constructor sets it once to the
    /// default view of LockFields.
    /// </summary>
    private ICollectionView _lockFieldsView;


    /// <summary>
    /// Volume sent as OrderVolume by ILock and IUnLock. A value of exactly 0 makes both commands
    /// show a message and send nothing.
    /// </summary>
    public double OpAmount
    {
        get { return GetValue(() => OpAmount); }
        set { SetValue(() => OpAmount, value); }
    }

    /// <summary>
    /// Underlying instrument ID used by the lock commands. They find their row by the first match
    /// on UnderlyingInstrID alone, not by account.
    /// </summary>
    public string Code
    {
        get { return GetValue(() => Code); }
        set { SetValue(() => Code, value); }
    }

    /// <summary>
    /// Holds rows for every account that responses mention, at most one per account and instrument
    /// pair. The view filter limits display to the bound account.
    /// </summary>
    public ObservableCollection<TradeRecord> LockVolumesDisplayStructs
    {
        get { return GetValue(() => LockVolumesDisplayStructs); }
        set { SetValue(() => LockVolumesDisplayStructs, value); }
    }

    /// <summary>
    /// Creates a new RelayCommand on each get. It looks up the first row with the clicked row's
    /// instrument, which may belong to another account, and ignores the click when that row's
    /// ExchangeType is "0". Otherwise it prefers Amount over NewAmount: Amount 0 with NewAmount 50
    /// gives OpAmount 50, while Amount 30 with NewAmount 50 gives 30.
    /// </summary>
    public ICommand DCCommand
    {
        get
        {
            return new RelayCommand<TradeRecord>(delegate(TradeRecord structs)
            {
                if (LockVolumesDisplayStructs.FirstOrDefault((TradeRecord p) => p.UnderlyingInstrID == structs.UnderlyingInstrID).ExchangeType == "0")
                {
                    return;
                }

                this.Code = structs.UnderlyingInstrID;
                this.OpAmount = structs.NewAmount;
                if (structs.Amount != 0.0)
                {
                    this.OpAmount = structs.Amount;
                }
            });
        }
    }

    /// <summary>
    /// The constructor replaces this map as a whole. Its keys are the literal strings "11" and
    /// "20", and its values are resource lookups.
    /// </summary>
    public Dictionary<string, string> lockItem
    {
        get { return GetValue(() => lockItem); }
        set { SetValue(() => lockItem, value); }
    }


    #region 构造、初始化方法

    /// <summary>
    /// Order matters here. BindUserBase must be set before QueryLockData, which sends nothing when
    /// no usable account is bound. The views and their filters must exist before any handler can
    /// refresh them. Each -= removes only a delegate bound to this same instance, so it never
    /// detaches handlers of other LockViewModel instances.
    /// </summary>
    public LockViewModel()
    {
        // Copies the option-type accounts into a new list and binds the first one. An empty list
        // leaves BindUserBase null.
        BindUserBases = new List<UserBase>(ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Option));
        BindUserBase = BindUserBases.FirstOrDefault();

        pendingLockRequests = new Dictionary<int, ReqLockInsertField>();
        this.lockItem = new Dictionary<string, string>
        {
            { "11", ResourceUtility.LoadString("15") },
            { "20", ResourceUtility.LoadString("21") }
        };
        LockFields = new ObservableCollection<RspQryLockField>();
        // CollectionViewSource.GetDefaultView returns the same view for a given collection, so
        // these filters also apply to controls bound directly to LockFields or
        // LockVolumesDisplayStructs.
        SetLockFieldsView(CollectionViewSource.GetDefaultView(LockFields));
        GetLockFieldsView().Filter = FilterLockField;
        LockVolumesDisplayStructs = new ObservableCollection<TradeRecord>();
        LockVolumesView = CollectionViewSource.GetDefaultView(LockVolumesDisplayStructs);
        LockVolumesView.Filter = FilterLockVolume;
        ClientService.GetInstance().RspQryLockVolumeFieldNotify -= OnLockVolumeField;
        ClientService.GetInstance().RspQryLockVolumeFieldNotify += OnLockVolumeField;
        ClientService.GetInstance().RspLockInsertFieldNotify -= OnLockInsertField;
        ClientService.GetInstance().RspLockInsertFieldNotify += OnLockInsertField;
        ClientService.GetInstance().RspQryLockFieldNotify -= OnLockFieldQueried;
        ClientService.GetInstance().RspQryLockFieldNotify += OnLockFieldQueried;
        ClientService.GetInstance().RtnLockFieldNotify -= OnLockFieldReturned;
        ClientService.GetInstance().RtnLockFieldNotify += OnLockFieldReturned;
        QueryLockData();
    }

    #endregion

    [method: MethodImpl(MethodImplOptions.NoInlining)]
    public event PropertyChangedEventHandler PropertyChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RaisePropertyChanged(string propertyName)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Gets the exchange from the last snapshot for code; with no snapshot it logs and sends
    /// nothing. Given a snapshot, it sends the LockType '1' query every time. It sends the LockType
    /// '2' query only when the snapshot's ExchangeType equals Util.ExchangeIdToServer("20").
    /// Results come back through OnLockVolumeField.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RequestLockVolumes(string code)
    {
        RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(code);
        if (hq == null)
        {
            NLogger.LogBusiError(string.Format("{0}{1}{2}{3}", ResourceUtility.LoadString("114"), ResourceUtility.LoadString("160"), code, ResourceUtility.LoadString("196")));
            return;
        }

        ReqQryLockVolumeField posiLimitQry = new ReqQryLockVolumeField();
        posiLimitQry.ExchangeID = hq.ExchangeType;
        posiLimitQry.UnderlyingInstrID = code;
        posiLimitQry.LockType = '1';
        ClientService.GetInstance().ReqQryLockVolume(posiLimitQry, BindUserBase);

        ReqQryLockVolumeField posiLimitQry1 = new ReqQryLockVolumeField();
        posiLimitQry1.ExchangeID = hq.ExchangeType;
        posiLimitQry1.UnderlyingInstrID = code;
        posiLimitQry1.LockType = '2';
        if (hq.ExchangeType == Util.ExchangeIdToServer("20"))
        {
            ClientService.GetInstance().ReqQryLockVolume(posiLimitQry1, BindUserBase);
        }
    }

    #region 属性

    /// <summary>
    /// Setting this raises change notification but does not refresh the views or send queries.
    /// SwitchFundAccountCommand does both against the new value.
    /// </summary>
    public UserBase BindUserBase
    {
        get
        {
            return _BindUserBase;
        }
        set
        {
            _BindUserBase = value;
            OnPropertyChanged("BindUserBase");
        }
    }

    public List<UserBase> BindUserBases
    {
        get
        {
            return _BindUserBases;
        }
        set
        {
            _BindUserBases = value;
        }
    }

    #endregion

    /// <summary>
    /// Checks run in order: a row for Code must exist, its ExchangeType must not be "0", and
    /// OpAmount must be nonzero. Each failed check shows a message and returns before any request
    /// is built.
    /// </summary>
    public ICommand ILock
    {
        get
        {
            return new RelayCommand(delegate
            {
                TradeRecord tradeRecord = LockVolumesDisplayStructs.FirstOrDefault((TradeRecord p) => p.UnderlyingInstrID == Code);
                if (tradeRecord == null)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("256"));
                    return;
                }

                if (tradeRecord.ExchangeType == "0")
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("312"));
                    return;
                }

                if (OpAmount == 0.0)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("344"));
                    return;
                }

                ReqLockInsertField lockInsertField = new ReqLockInsertField();
                // RequestID comes from the shared Scaler. OnLockInsertField matches responses by
                // AccountID and instrument, not by this ID.
                lockInsertField.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                lockInsertField.OrderVolume = OpAmount;
                lockInsertField.ExchangeID = tradeRecord.ExchangeType;
                lockInsertField.UnderlyingInstrID = Code;
                // LockType '1' is the only field that differs from the request IUnLock builds.
                lockInsertField.LockType = '1';
                if (!pendingLockRequests.ContainsKey(lockInsertField.RequestID))
                {
                    pendingLockRequests.Add(lockInsertField.RequestID, lockInsertField);
                }

                // Rejects a missing account, an Unknown business type, or an AccountID equal to
                // "none" in any letter case. QueryLockData uses the same guard.
                if (BindUserBase == null || BindUserBase.BusiType == BusiType.Unknown || BindUserBase.AccountID.ToLower() == "none")
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("390"), ResourceUtility.LoadString("450"));
                    return;
                }

                ClientService.GetInstance().ReqLockInsert(lockInsertField, BindUserBase);
            });
        }
    }

    /// <summary>
    /// Same checks, messages and request fields as ILock, except that LockType is '2'.
    /// </summary>
    public ICommand IUnLock
    {
        get
        {
            return new RelayCommand(delegate
            {
                TradeRecord tradeRecord = LockVolumesDisplayStructs.FirstOrDefault((TradeRecord p) => p.UnderlyingInstrID == Code);
                if (tradeRecord == null)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("256"));
                    return;
                }

                if (tradeRecord.ExchangeType == "0")
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("312"));
                    return;
                }

                if (OpAmount == 0.0)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("344"));
                    return;
                }

                ReqLockInsertField lockInsertField = new ReqLockInsertField();
                lockInsertField.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                lockInsertField.OrderVolume = OpAmount;
                lockInsertField.ExchangeID = tradeRecord.ExchangeType;
                lockInsertField.UnderlyingInstrID = Code;
                lockInsertField.LockType = '2';
                if (!pendingLockRequests.ContainsKey(lockInsertField.RequestID))
                {
                    pendingLockRequests.Add(lockInsertField.RequestID, lockInsertField);
                }

                if (BindUserBase == null || BindUserBase.BusiType == BusiType.Unknown || BindUserBase.AccountID.ToLower() == "none")
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("390"), ResourceUtility.LoadString("450"));
                    return;
                }

                ClientService.GetInstance().ReqLockInsert(lockInsertField, BindUserBase);
            });
        }
    }

    /// <summary>
    /// Runs both filters again against the current BindUserBase and then queries again. Rows
    /// already held for other accounts stay in the collections and are only hidden.
    /// </summary>
    public ICommand SwitchFundAccountCommand
    {
        get
        {
            return new RelayCommand(delegate
            {
                LockVolumesView.Refresh();
                GetLockFieldsView().Refresh();
                QueryLockData();
            });
        }
    }

    public ICommand RefreshCommand
    {
        get
        {
            return new RelayCommand(QueryLockData);
        }
    }

    /// <summary>
    /// Must run when the view closes. Until then the service's events hold delegates to this
    /// instance, which keeps it alive and keeps it handling responses.
    /// </summary>
    public ICommand ClosedCommand
    {
        get
        {
            return new RelayCommand(UnsubscribeNotifications);
        }
    }

    /// <summary>
    /// Sends nothing unless a usable account is bound. Otherwise it sends three volume queries:
    /// exchange "20" with LockType '1', exchange "20" with LockType '2', and exchange "0" with
    /// LockType '1'. It also sends one lock query with empty filters and RequestID 0. Replies
    /// arrive later through the handlers, so the collections are unchanged when this returns.
    /// </summary>
    [method: MethodImpl(MethodImplOptions.NoInlining)]
    private void QueryLockData()
    {
        if (BindUserBase == null || BindUserBase.BusiType == BusiType.Unknown || BindUserBase.AccountID.ToLower() == "none")
        {
            return;
        }

        ReqQryLockVolumeField posiLimitQry = new ReqQryLockVolumeField();
        posiLimitQry.ExchangeID = "20";
        posiLimitQry.LockType = '1';
        ClientService.GetInstance().ReqQryLockVolume(posiLimitQry, BindUserBase);

        ReqQryLockVolumeField posiLimitQry2 = new ReqQryLockVolumeField();
        posiLimitQry2.ExchangeID = "20";
        posiLimitQry2.LockType = '2';
        ClientService.GetInstance().ReqQryLockVolume(posiLimitQry2, BindUserBase);

        ReqQryLockVolumeField posiLimitQry1 = new ReqQryLockVolumeField();
        posiLimitQry1.ExchangeID = "0";
        posiLimitQry1.LockType = '1';
        ClientService.GetInstance().ReqQryLockVolume(posiLimitQry1, BindUserBase);

        ReqQryLockField req = new ReqQryLockField()
        {
            ExchangeID = string.Empty,
            LockOrderSysID = string.Empty,
            RequestID = 0,
            UnderlyingInstrID = string.Empty
        };
        ClientService.GetInstance().ReqQryLock(req, BindUserBase);
    }

    /// <summary>
    /// Drops null responses and responses without an instrument, and logs failed ones. The merge
    /// runs on the UI dispatcher because the collection is bound to the view. One TradeRecord
    /// carries both lock types for an account and instrument pair: LockType '2' writes NewAmount
    /// and any other type writes Amount, so two responses for one pair fill a single row.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLockVolumeField(RspQryLockVolumeField value)
    {
        if (value == null || string.IsNullOrWhiteSpace(value.UnderlyingInstrID))
        {
            return;
        }

        if (value.ErrorNo != 0)
        {
            NLogger.LogBusiError(string.Format("{0}{1}", ResourceUtility.LoadString("114"), ResourceUtility.LoadString("160")) + value.ErrorInfo);
            return;
        }

        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
        {
            TradeRecord tradeRecord = LockVolumesDisplayStructs.FirstOrDefault((TradeRecord p) => p.AccountID == value.AccountID && p.UnderlyingInstrID == value.UnderlyingInstrID);
            if (tradeRecord == null)
            {
                TradeRecord newRecord = new TradeRecord();
                newRecord.AccountID = value.AccountID;
                if (value.LockType == '2')
                {
                    newRecord.NewAmount = value.AvailablePositionVolume;
                }
                else
                {
                    newRecord.Amount = value.AvailablePositionVolume;
                }

                newRecord.ExchangeType = value.ExchangeID;
                newRecord.UnderlyingInstrID = value.UnderlyingInstrID;
                newRecord.LockType = value.LockType;
                // A new row is added only if its volume is nonzero; for example, a first response
                // with AvailablePositionVolume 0 creates nothing. An existing row is still
                // updated, even down to 0.
                if (newRecord.NewAmount != 0.0 || newRecord.Amount != 0.0)
                {
                    LockVolumesDisplayStructs.Add(newRecord);
                }
            }
            else
            {
                tradeRecord.AccountID = value.AccountID;
                if (value.LockType == '2')
                {
                    tradeRecord.NewAmount = value.AvailablePositionVolume;
                }
                else
                {
                    tradeRecord.Amount = value.AvailablePositionVolume;
                }

                tradeRecord.ExchangeType = value.ExchangeID;
                tradeRecord.UnderlyingInstrID = value.UnderlyingInstrID;
                // LockType and ExchangeType keep whatever the latest response carried, so LockType
                // switches between '1' and '2' as responses for the pair arrive.
                tradeRecord.LockType = value.LockType;
            }

            // The refresh runs only for the bound account, whose rows are the only ones the filter
            // shows.
            if (value.AccountID == BindUserBase?.AccountID)
            {
                LockVolumesView.Refresh();
            }
        }));
    }

    /// <summary>
    /// Failed responses are only logged. On success, the row matching the account and instrument
    /// gets a remark, and a response with no matching row changes nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLockInsertField(RspLockInsertField value)
    {
        if (value == null)
        {
            return;
        }

        if (value.ErrorNo != 0)
        {
            NLogger.LogBusiError(string.Format("{0}{1}{2}", ResourceUtility.LoadString("114"), ResourceUtility.LoadString("532"), ResourceUtility.LoadString("562")) + value.ErrorInfo);
            return;
        }

        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
        {
            TradeRecord tradeRecord = LockVolumesDisplayStructs.FirstOrDefault((TradeRecord p) => p.AccountID == value.AccountID && p.UnderlyingInstrID == value.UnderlyingInstrID);
            if (tradeRecord != null)
            {
                if (value.ErrorNo == 0)
                {
                    tradeRecord.SetRemark(ResourceUtility.LoadString("4155"));
                }
                else
                {
                    tradeRecord.SetRemark(value.ErrorInfo);
                }

                if (value.AccountID == BindUserBase?.AccountID)
                {
                    LockVolumesView.Refresh();
                }
            }
        }));
    }

    /// <summary>
    /// Lock orders for all accounts, one entry per LockOrderSysID, displayed through
    /// _lockFieldsView.
    /// </summary>
    public ObservableCollection<RspQryLockField> LockFields
    {
        get { return GetValue(() => LockFields); }
        set { SetValue(() => LockFields, value); }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ICollectionView GetLockFieldsView()
    {
        return _lockFieldsView;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLockFieldsView(ICollectionView value)
    {
        _lockFieldsView = value;
    }

    /// <summary>
    /// A pushed update with ErrorNo 0 starts a full query again, so volumes pick up the change, and
    /// is then merged like a query result. Pushes with a nonzero ErrorNo are ignored.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnLockFieldReturned(RspQryLockField value)
    {
        if (value.ErrorNo == 0)
        {
            QueryLockData();
            OnLockFieldQueried(value);
        }
    }

    /// <summary>
    /// Merges on the dispatcher. An entry with the same LockOrderSysID takes only the new
    /// OrderStatus, and its other fields stay as first received. Otherwise the response object
    /// itself is added.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnLockFieldQueried(RspQryLockField value)
    {
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
        {
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiInfo(string.Format("{0}{1}ErrorNo:{2}ErrorInfo:{3}ErrorMsg:{4}", ResourceUtility.LoadString("114"), ResourceUtility.LoadString("6806"), value.ErrorNo, value.ErrorInfo, value.ErrorMsg));
                return;
            }

            var res = LockFields.Where((RspQryLockField a) => a.LockOrderSysID == value.LockOrderSysID);
            if (res.Count() > 0)
            {
                res.ElementAt(0).OrderStatus = value.OrderStatus;
            }
            else
            {
                LockFields.Add(value);
            }

            if (BindUserBase?.AccountID == value.AccountID)
            {
                GetLockFieldsView().Refresh();
            }

            // OrderStatus '8' also refreshes the volume view, again only for the bound account.
            if (value.OrderStatus == '8')
            {
                if (BindUserBase?.AccountID == value.AccountID)
                {
                    LockVolumesView.Refresh();
                }
            }
        }));
    }

    /// <summary>
    /// Runs for each item when the view refreshes. With no bound account it compares against null,
    /// so only items whose AccountID is null pass.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool FilterLockField(object itm)
    {
        return (itm as RspQryLockField).AccountID == BindUserBase?.AccountID;
    }

    /// <summary>
    /// Same account match as FilterLockField, applied to TradeRecord rows.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool FilterLockVolume(object itm)
    {
        TradeRecord tradeRecord = itm as TradeRecord;
        return tradeRecord.AccountID == BindUserBase?.AccountID;
    }

    /// <summary>
    /// Removes the four handlers the constructor added. A second call has no further effect,
    /// because removing a delegate that is not attached changes nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UnsubscribeNotifications()
    {
        ClientService.GetInstance().RspQryLockVolumeFieldNotify -= OnLockVolumeField;
        ClientService.GetInstance().RspLockInsertFieldNotify -= OnLockInsertField;
        ClientService.GetInstance().RspQryLockFieldNotify -= OnLockFieldQueried;
        ClientService.GetInstance().RtnLockFieldNotify -= OnLockFieldReturned;
    }
}
