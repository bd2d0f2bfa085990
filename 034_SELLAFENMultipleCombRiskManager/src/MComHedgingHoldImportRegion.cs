/*
 * Builds an editable list of hedge positions for one selected portfolio group from the account's
 * current stock and futures holdings. It also recomputes each row's shortfall when the user
 * changes the hedge amount, and writes the accepted amounts back into the group. SetGroupItem must
 * run first, because Validate walks both HedgingHoldList and SelectHedgingGroup. Markets "F" and
 * "H" are matched against stock holdings and every other market against futures holdings. Validate
 * both checks the rows and mutates the group's entries, so calling it is not side-effect free.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using IUV.Component.Quote.Model;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MComHedgingHoldImportRegion : Editor
    {
        public MCombPortfolioMonitorItem SelectHedgingGroup
        {
            get { return GetValue(() => SelectHedgingGroup); }
            set { SetValue(() => SelectHedgingGroup, value); }
        }

        /// <summary>
        /// Snapshots of the holdings, replaced on every SetGroupItem call and only read while that
        /// call builds the rows.
        /// </summary>
        private List<FutureHoldInfoQueryResponse> futures = new List<FutureHoldInfoQueryResponse>();
        private List<StockHoldInfoQueryResponse> stocks = new List<StockHoldInfoQueryResponse>();

        /// <summary>
        /// Rebuilds the rows from temp.HedgingHoldList. If any exception is thrown, the empty catch
        /// ends the build and keeps the rows added so far.
        /// </summary>
        public void SetGroupItem(MCombPortfolioMonitorItem temp)
        {
            try
            {
                SelectHedgingGroup = temp;
                // Assigns a fresh collection, so rows from an earlier group are dropped rather
                // than merged.
                this.HedgingHoldList = new ObservableCollection<MCHedingHoldData>();

                // 根据市场板别
                stocks = SELLAFENContext.EntrustData.GetStockHoldInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.StockAccount), null);
                futures = SELLAFENContext.EntrustData.GetFutuHoldInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.FutureAccount), null);

                foreach (var hedgingUnderlyingCode in temp.HedgingHoldList)
                {
                    var item = new MCHedingHoldData();
                    item.SubjectCode = hedgingUnderlyingCode.SubjectCode;
                    item.Market = hedgingUnderlyingCode.Market;
                    switch (hedgingUnderlyingCode.Market)
                    {
                        case "F":
                        case "H":
                            {
                                // Uses the first stock record with the same code. When none
                                // matches, BuyHold stays 0 and the text becomes "无持仓". SellHold is
                                // never set for stock rows, so it stays 0.
                                var temp1 = stocks.FirstOrDefault(e => e.StockCode == item.SubjectCode);
                                if (temp1 != null)
                                {
                                    item.HoldAmount = temp1.EnableAmount.ToString();
                                    item.BuyHold = temp1.EnableAmount;
                                }
                                else
                                {
                                    item.HoldAmount = "无持仓";
                                }
                                break;
                            }
                        default:
                            {
                                // Futures holdings are split by direction, and a missing side
                                // counts as 0. For example, a long record of 3 and no short record
                                // gives BuyHold 3, SellHold 0 and "多：3  空：0".
                                var temp2 = futures.Where(e => e.ContractCode == item.SubjectCode).ToList();
                                var temp3 = temp2.FirstOrDefault(e => e.EntrustBS == EntrustBS.Buy);
                                item.BuyHold = temp3 == null ? 0 : temp3.HoldAmount;
                                var temp4 = temp2.FirstOrDefault(e => e.EntrustBS == EntrustBS.Sell);
                                item.SellHold = temp4 == null ? 0 : temp4.HoldAmount;

                                item.HoldAmount = "多：" + item.BuyHold + "  空：" + item.SellHold;
                                break;
                            }
                    }
                    this.HedgingHoldList.Add(item);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 对冲持仓
        /// </summary>
        public ObservableCollection<MCHedingHoldData> HedgingHoldList
        {
            get { return GetValue(() => HedgingHoldList); }
            set { SetValue(() => HedgingHoldList, value); }
        }

        /// <summary>
        /// 增减量变更
        /// </summary>
        public ICommand OTOptionHedgingAmountChangedCommand
        {
            // Each read creates a new command. The shortfall is the part of the hedge amount not
            // covered by the matching side. For example, HedgingAmount -5 with SellHold 2 gives 2
            // + (-5) = -3, which becomes LessAmount 3. HedgingAmount 4 with BuyHold 10 gives 6,
            // which becomes 0.
            get { return new RelayCommand<MCHedingHoldData>(c =>
            {
                if (c.HedgingAmount < 0)
                {
                    c.LessAmount = c.SellHold + c.HedgingAmount;
                }
                else
                {
                    c.LessAmount = c.BuyHold - c.HedgingAmount;
                }
                // Keeps only a negative remainder, flipped to a positive quantity, so a covered
                // hedge shows 0.
                c.LessAmount = -(Math.Min(0, c.LessAmount));
            });} 
        }

        /// <summary>
        /// 验证是否有足量持仓
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            var service = (QCControl)(this.Container);
            if (service != null)
            {
                // Stock rows ("F"/"H") may not carry a negative hedge amount. The first such row
                // shows a warning and fails validation before anything is written back.
                foreach (var mcHedingHoldData in this.HedgingHoldList)
                {
                    if (mcHedingHoldData.Market == "F" || mcHedingHoldData.Market == "H")
                    {
                        if (mcHedingHoldData.HedgingAmount < 0)
                        {
                            service.MessageBox.Show("股票持有量为负，不能卖出，请先减少可执行量", "提示",
                                    MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                    }
                }
            }
            else
            {
                service.MessageBox.Show("操作容器错误", "提示",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // Each row is matched to the first group entry with the same SubjectCode, and rows
            // with no match are skipped. The entry's frozen state and both amounts are reset
            // before the new amount is applied.
            foreach (var item in this.HedgingHoldList)
            {
                var hedgingUnderlyingCode = SelectHedgingGroup.HedgingHoldList.FirstOrDefault(e => e.SubjectCode == item.SubjectCode);
                if (hedgingUnderlyingCode != null)
                {
                    hedgingUnderlyingCode.ClearFrozenHang();
                    hedgingUnderlyingCode.BuyHoldAmount = 0;
                    hedgingUnderlyingCode.SellHoldAmount = 0;
                    if (item.HedgingAmount > 0)
                    {
                        hedgingUnderlyingCode.BuyHoldAmount = item.HedgingAmount;
                    }
                    else
                    {
                        // Zero also lands here and yields SellHoldAmount 0. For example, -7 gives
                        // BuyHoldAmount 0, SellHoldAmount 7 and "多：0  空：7".
                        hedgingUnderlyingCode.SellHoldAmount = -item.HedgingAmount;
                    }

                    hedgingUnderlyingCode.HoldAmount = "多：" + hedgingUnderlyingCode.BuyHoldAmount + "  空：" +
                                               hedgingUnderlyingCode.SellHoldAmount;

                    // Direction is Sell only when a positive short amount was set, so a zero hedge
                    // amount ends up as Buy.
                    hedgingUnderlyingCode.BSDirection = hedgingUnderlyingCode.SellHoldAmount > 0 ? EntrustBS.Sell : EntrustBS.Buy;
                }
                
            }

            return true;
        }

        private void OnCancel()
        {
            // Closes the dialog as cancelled.
            this.DialogResult = false;
        }

        public void OEventQueue_OnEventCallBackEventHandler(OEventItem eventItem)
        {

        }

        private void OnEdit()
        {
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
    }
}
