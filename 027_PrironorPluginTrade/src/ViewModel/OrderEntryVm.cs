using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System.Linq;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Order entry shared by the order panels: the chosen contract, account, side, open/close,
    /// price and quantity become one ReqEntrustField that goes to ClientService.Entrust. An order
    /// without contract, account, price or quantity is refused before it is sent.
    /// </summary>
    public class OrderEntryVm : OrderInsertBAndSBaseVM
    {
        /// <summary>While locked, orders pushed from other screens do not change the panel.</summary>
        public bool Locked { get => GetValue(() => Locked); set => SetValue(() => Locked, value); }

        /// <summary>'0' the typed price; '1' last price; '2' counterparty price; '3' own-side price.</summary>
        public char FollowPriceType { get => GetValue(() => FollowPriceType); set => SetValue(() => FollowPriceType, value); }

        /// <summary>Covered (备兑) order: sent with hedge flag '4'.</summary>
        public bool IsCovered { get => GetValue(() => IsCovered); set => SetValue(() => IsCovered, value); }

        /// <summary>Fill-or-kill order.</summary>
        public bool IsFok { get => GetValue(() => IsFok); set => SetValue(() => IsFok, value); }

        /// <summary>The request last sent (null before the first order).</summary>
        public ReqEntrustField LastRequest { get; private set; }

        public ICommand CodeCheckedCommand => new RelayCommand<object>(e =>
        {
            if ((e as HsCheckedEventArgs)?.CheckedItem is RspQryHQSnapshot hq)
            {
                SelectedCode = hq;
            }
            UpdateWithFollowPriceTypeChange(FollowPriceType, true);
        });

        public ICommand ThreeBuyCommand => new RelayCommand(() => { EntrustBs = '1'; Entrust(); });

        public ICommand ThreeSaleCommand => new RelayCommand(() => { EntrustBs = '2'; Entrust(); });

        /// <summary>Withdraws the pending orders of the chosen contract and account.</summary>
        public ICommand ThreeDropCommand => new RelayCommand(WithdrawPending);

        public ICommand ResetCommand => new RelayCommand(() =>
        {
            EntrustPrice = 0;
            EntrustAmount = 0;
            FollowPriceType = '0';
        });

        public ICommand SwitchFundAccountCommand => new RelayCommand(() => fundAccountChanged(BindUserBase));

        public ICommand clickCommon => new RelayCommand(() => IsCovered = !IsCovered);

        public ICommand clickCommonFok => new RelayCommand(() => IsFok = !IsFok);

        /// <summary>
        /// Sets how the price follows the quote and, when asked, reads the price from the last quote.
        /// </summary>
        public void UpdateWithFollowPriceTypeChange(char followPriceType, bool updatePrice)
        {
            FollowPriceType = followPriceType;
            if (!updatePrice || SelectedCode == null || followPriceType == '0')
            {
                return;
            }
            var hq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, SelectedCode.ExchangeType) ?? SelectedCode;
            switch (followPriceType)
            {
                case '1': EntrustPrice = hq.LastPx; break;
                case '2': EntrustPrice = EntrustBs == '1' ? hq.SalePx : hq.BuyPx; break;
                case '3': EntrustPrice = EntrustBs == '1' ? hq.BuyPx : hq.SalePx; break;
            }
        }

        /// <summary>A price clicked in the five-level quote becomes the order price.</summary>
        public void MsgHandle(BSPrice price, string srcHandleID = null)
        {
            if (price == null || Locked)
            {
                return;
            }
            if (!string.IsNullOrEmpty(price.Code))
            {
                var hq = PublicDataService.GetInstance().GetLastHQ(price.Code, price.Exchange);
                if (hq != null)
                {
                    SelectedCode = hq;
                }
            }
            FollowPriceType = '0';
            EntrustPrice = price.Price;
        }

        /// <summary>The order the panel would send now.</summary>
        public virtual ReqEntrustField BuildRequest()
        {
            var req = new ReqEntrustField
            {
                RequestID = requestId,
                FundAccount = BindUserBase?.AccountID,
                OperatorNo = BindUserBase?.OperatorNo,
                ExchangeType = SelectedCode?.ExchangeType,
                EntrustCode = SelectedCode?.Code,
                EntrustBs = EntrustBs,
                EntrustKp = EntrustKp,
                EntrustPrice = EntrustPrice,
                EntrustAmount = EntrustAmount,
                Hedge = IsCovered ? '4' : (EntrustBs == '1' ? HedgeTypeBuy : HedgeTypeSell),
            };
            if (req.Hedge == '\0')
            {
                req.Hedge = '0';
            }
            if (IsFok)
            {
                req.EntrustProp = EntrustProp.SecuMarketFOK;
            }
            if (IsComboShift && ShiftVisibility == System.Windows.Visibility.Visible)
            {
                req.Weave_type = '6';
            }
            return req;
        }

        /// <summary>Builds, checks and sends the order; returns whether it was sent.</summary>
        public bool Entrust()
        {
            var req = BuildRequest();
            LastRequest = req;
            return OrderEntry.Send(req, BindUserBase);
        }

        private void WithdrawPending()
        {
            if (BindUserBase == null || SelectedCode == null)
            {
                return;
            }
            foreach (var order in ClientService.GetInstance().GetOrderByUserBase(BindUserBase)
                .Where(o => !o.IsFinalState && o.EntrustCode == SelectedCode.Code && o.ExchangeType == SelectedCode.ExchangeType).ToList())
            {
                OrderEntry.Withdraw(order, BindUserBase, requestId);
            }
        }
    }

    /// <summary>Option order entry (UCOptionView.OrderInsertOption).</summary>
    public class OrderInsertOptionVm : OrderEntryVm
    {
    }

    /// <summary>The shared panel of the three-button order entry and the combination panel.</summary>
    public class OrderInsertWinVm : OrderEntryVm
    {
        private static readonly System.Lazy<OrderInsertWinVm> Instance = new System.Lazy<OrderInsertWinVm>(() => new OrderInsertWinVm());

        public static OrderInsertWinVm GetInstance() => Instance.Value;

        /// <summary>The shared panel loads its accounts and starts taking messages once.</summary>
        private OrderInsertWinVm()
        {
            LoadedCommand.Execute(null);
        }

        public char HedgeType { get => HedgeTypeBuy; set { HedgeTypeBuy = value; HedgeTypeSell = value; } }

        /// <summary>The tab of the combination panel (ordinary, combination …).</summary>
        public Prironor.Plugin.Trade.Model.TradeIndex TradeModel { get => GetValue(() => TradeModel); set => SetValue(() => TradeModel, value); }
    }

    /// <summary>Common order panel (UC.OrderInsertCommonUC).</summary>
    public class OrderInsertCommonVM : OrderEntryVm
    {
        public OrderInsertCommonVM() : this(false)
        {
        }

        /// <param name="locked">Starts locked: pushed orders do not change the panel.</param>
        public OrderInsertCommonVM(bool locked)
        {
            Locked = locked;
        }

        public ICommand EntrustCommand => new RelayCommand(() => Entrust());
    }

    /// <summary>Fast order panel (UC.OrderInsertFast).</summary>
    public class OrderInsertFastVm : OrderEntryVm
    {
        /// <summary>The quote the panel follows (null when closed).</summary>
        public RspQryHQSnapshot CurHQ { get => GetValue(() => CurHQ); set => SetValue(() => CurHQ, value); }

        /// <summary>The panel closes: it stops taking orders pushed from other screens.</summary>
        public void Close()
        {
            Locked = true;
        }
    }

    /// <summary>
    /// Stock order entry: the available quantity of the chosen stock comes from ReqCheckAmount and
    /// the 30/50/70 buttons take that share of it.
    /// </summary>
    public class OrderInsertSecuVm : OrderEntryVm
    {
        public OrderInsertSecuVm()
        {
            EntrustKp = '\0';
        }

        public int EnableAmount { get => GetValue(() => EnableAmount); set => SetValue(() => EnableAmount, value); }

        public ICommand P30Command => new RelayCommand(() => EntrustAmount = EnableAmount * 30 / 100);
        public ICommand P50Command => new RelayCommand(() => EntrustAmount = EnableAmount * 50 / 100);
        public ICommand P70Command => new RelayCommand(() => EntrustAmount = EnableAmount * 70 / 100);

        /// <summary>Reads the market codes again (new listings since the panel opened).</summary>
        public void LoadCodes()
        {
            AllCode = new System.Collections.ObjectModel.ObservableCollection<RspQryHQSnapshot>(PublicDataService.GetInstance().GetAllMarketCode());
        }

        public void RequestCheckEnableAmount()
        {
            if (BindUserBase == null || SelectedCode == null)
            {
                return;
            }
            var req = new ReqCheckAmountField
            {
                ExchangeType = SelectedCode.ExchangeType,
                EntrustCode = SelectedCode.Code,
                EntrustBs = EntrustBs,
                // The panel has no open/close choice ('\0'): a buy is asked as an open, a sell as a close.
                EntrustKp = EntrustKp != '\0' ? EntrustKp : (EntrustBs == '1' ? '1' : '2'),
                HedgeType = EntrustBs == '1' ? HedgeTypeBuy : HedgeTypeSell,
                EntrustPrice = EntrustPrice,
            };
            ClientService.GetInstance().ReqCheckAmount(req, BindUserBase, rsp => EnableAmount = rsp.EnableAmount);
        }
    }

    /// <summary>
    /// Group order entry: one order for every member of the chosen group, each with its share of
    /// the quantity, sent as a group command.
    /// </summary>
    public class OrderInsertGroupVm : OrderEntryVm
    {
        private static readonly System.Lazy<OrderInsertGroupVm> Instance = new System.Lazy<OrderInsertGroupVm>(() => new OrderInsertGroupVm());

        public static OrderInsertGroupVm GetInstance() => Instance.Value;

        private OrderInsertGroupVm()
        {
            LoadedCommand.Execute(null);
        }

        public GroupUser GroupUser { get => GetValue(() => GroupUser); set => SetValue(() => GroupUser, value); }

        /// <summary>Fills the panel from a group order made by the command screen.</summary>
        public void EntrustFromCombCMD(GroupEntrust value)
        {
            if (value == null)
            {
                return;
            }
            var hq = PublicDataService.GetInstance().GetLastHQ(value.Code, value.Exchange);
            if (hq != null)
            {
                SelectedCode = hq;
            }
            GroupUser = value.GroupUser;
            if (!string.IsNullOrEmpty(value.Direction)) EntrustBs = value.Direction[0];
            if (!string.IsNullOrEmpty(value.Offset)) EntrustKp = value.Offset[0];
            EntrustAmount = value.Volume;
            EntrustPrice = value.Price;
            FollowPriceType = '0';
        }

        public bool EntrustOrder()
        {
            if (SelectedCode == null || GroupUser == null || EntrustAmount <= 0 || EntrustPrice <= 0)
            {
                NLogger.LogBusiError("组合下单信息不完整");
                return false;
            }
            var group = new GroupEntrust
            {
                Code = SelectedCode.Code,
                Exchange = SelectedCode.ExchangeType,
                GroupUser = GroupUser,
                Direction = EntrustBs.ToString(),
                Offset = EntrustKp.ToString(),
                Hedge = HedgeTypeBuy.ToString(),
                Volume = EntrustAmount,
                Price = EntrustPrice,
            };
            return Prironor.Business.Cmd.Services.CMDClientService.GetInstance().EntrustGroup(group, true, requestId);
        }
    }
}
