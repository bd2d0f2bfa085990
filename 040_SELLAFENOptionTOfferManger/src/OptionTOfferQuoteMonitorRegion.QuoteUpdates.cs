/*
 * Builds and refreshes a T-shaped option board and routes live quotes onto it. InitOptionTCodes
 * turns ProductOptionList into rows, one per expiry date, strike and underlying, each pairing a
 * call leg with a put leg, sorted by strike; GetColumnClass defines the grid columns over the call
 * leg. OnSnapshotReceived sorts each incoming quote by market and underlying: underlying quotes
 * update SubjectCodeInfos, QH quotes are cached per code and handed to eventQueue for
 * FlushPendingSnapshots, and other option quotes update price and book fields on the matching leg.
 * UpdateOptionGreeks and UpdateOptionIVData copy greeks and implied volatility onto legs, matching
 * a snapshot's code against call codes first and put codes second. MenuItem_Click publishes the
 * chosen leg's code, and GetAtmIv reads an at-the-money volatility for an underlying.
 */
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SELLAFEN.OptionTOfferManger
{
    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        /// <summary>
        /// Builds a new, strike-sorted collection of board rows for the current option class and
        /// the selected expirations, and returns an empty collection when no expiration is
        /// selected. Holding initLock stops two builds from running at once. Rows are keyed by
        /// exercise date, exercise price and underlying, so a call and a put with the same key
        /// become the two legs of one row.
        /// </summary>
        public ObservableCollection<OTOptionTCode> InitOptionTCodes()
        {
            lock (this.initLock)
            {
                // The collection is new on each call, but rows reused from OptionTCodeInfos are
                // the existing objects, so leg edits made to them below also show on the current
                // board.
                ObservableCollection<OTOptionTCode> optionTCodes = new ObservableCollection<OTOptionTCode>();
                if (this.CurOptionExpirations.Count() == 0)
                {
                    return optionTCodes;
                }
                // Each snapshot in ProductOptionList adds one leg. It passes only if its class
                // resolves to CurOptionClass by name and its ExerciseRange equals the ShowName of
                // one of CurOptionExpirations.
                foreach (var item in this.ProductOptionList)
                {
                    OptionClassInfo classInfo = null;
                    // For the XSHG, XSHE and XZCE markets the option class is matched by underlying;
                    // every other market matches by product code.
                    if (item.Mic == "XSHG" || item.Mic == "XSHE" || item.Mic == "XZCE")
                    {
                        // FirstOrDefault takes the first class that matches, so a market and
                        // underlying listed under several classes resolve to the earliest one in
                        // OptionClassInfos. With no match, classInfo stays null and the snapshot
                        // is skipped.
                        classInfo = this.OptionClassInfos.Where(n => n.Markets.Contains(item.Mic) && n.Underlyings.Contains(item.Underlying)).FirstOrDefault();
                    }
                    else
                    {
                        classInfo = this.OptionClassInfos.Where(n => n.Markets.Contains(item.Mic) && n.Products.Contains(item.ProdCode)).FirstOrDefault();
                    }
                    if ((classInfo != null && classInfo.Name == this.CurOptionClass.Name) && this.CurOptionExpirations.Where(n => n.ShowName == item.ExerciseRange).FirstOrDefault() != null)
                    {
                        // An ExerciseDate of 0 falls back to ExpireDate, so a snapshot without an
                        // exercise date is still keyed and paired by its expiry.
                        var date = item.ExerciseDate == 0 ? item.ExpireDate : item.ExerciseDate;
                        // The row is looked up first among those built in this call, so the second
                        // leg of a pair finds the row made by the first leg and fills its other
                        // side instead of adding a duplicate row.
                        var codeInfo = optionTCodes.Where(n => n.ExerciseDate == date && n.ExercisePrice == (double)item.ExercisePrice && n.Underlying == item.Underlying).FirstOrDefault();
                        if (codeInfo == null)
                        {
                            // If this call has no row for the key yet, an existing row in
                            // OptionTCodeInfos with the same key is reused as it stands, keeping
                            // the object that quote updates already write into; this snapshot's
                            // leg fields are not copied onto it on this path.
                            var model = this.OptionTCodeInfos.FirstOrDefault(n => n.ExerciseDate == date && n.ExercisePrice == (double)item.ExercisePrice && n.Underlying == item.Underlying);
                            if (model == null)
                            {
                                var option = new OTOptionTCode { ExercisePrice = (double)item.ExercisePrice, Underlying = item.Underlying, ExerciseDate = date };
                                // A CallPut of "C" fills the call leg with CovType 1. Any other
                                // value, not only a put marker, fills the put leg with CovType 2.
                                if (item.CallPut == "C")
                                {
                                    option.COptionCode.CovType = 1;
                                    option.COptionCode.OptionCode = item.ProdCode;
                                    option.COptionCode.MarketCode = item.MarketCode;
                                    option.COptionCode.ExpireDate = item.ExpireDate;
                                    // ExpireMonth is read from characters 2 through 5 of the
                                    // ExpireDate digits, so 12345678 gives "3456" and then 3456.
                                    // An ExpireDate with fewer than six digits makes Substring
                                    // throw.
                                    option.COptionCode.ExpireMonth = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                                    var ivSnapshot = GetIVCode(option.COptionCode.OptionCode, option.COptionCode.MarketCode);
                                    option.COptionCode.IVOptionCode = ivSnapshot.ProdCode;
                                    option.COptionCode.IVMarket = ivSnapshot.MarketCode;
                                }
                                else
                                {
                                    option.POptionCode.CovType = 2;
                                    option.POptionCode.OptionCode = item.ProdCode;
                                    option.POptionCode.ExpireDate = item.ExpireDate;
                                    option.POptionCode.MarketCode = item.MarketCode;
                                    option.POptionCode.ExpireMonth = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                                    var ivSnapshot = GetIVCode(option.POptionCode.OptionCode, option.POptionCode.MarketCode);
                                    option.POptionCode.IVOptionCode = ivSnapshot.ProdCode;
                                    option.POptionCode.IVMarket = ivSnapshot.MarketCode;
                                }
                                // The strike label comes from this snapshot; a later leg with the
                                // same key overwrites it in the branch below.
                                option.ExercisePriceString = GetExercisePriceString(item);
                                optionTCodes.Add(option);
                            }
                            else
                            {
                                optionTCodes.Add(model);
                            }
                        }
                        else
                        {
                            // A row already built in this call gets this snapshot's side written
                            // onto it, overwriting that side if an earlier snapshot with the same
                            // key and side had already filled it.
                            if (item.CallPut == "C")
                            {
                                codeInfo.COptionCode.CovType = 1;
                                codeInfo.COptionCode.OptionCode = item.ProdCode;
                                codeInfo.COptionCode.MarketCode = item.MarketCode;
                                var ivSnapshot = GetIVCode(codeInfo.COptionCode.OptionCode, codeInfo.COptionCode.MarketCode);
                                codeInfo.COptionCode.IVOptionCode = ivSnapshot.ProdCode;
                                codeInfo.COptionCode.IVMarket = ivSnapshot.MarketCode;
                                codeInfo.COptionCode.ExpireDate = item.ExpireDate;
                                codeInfo.COptionCode.ExpireMonth = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                            }
                            else
                            {
                                codeInfo.POptionCode.CovType = 2;
                                codeInfo.POptionCode.OptionCode = item.ProdCode;
                                codeInfo.POptionCode.MarketCode = item.MarketCode;
                                var ivSnapshot = GetIVCode(codeInfo.POptionCode.OptionCode, codeInfo.POptionCode.MarketCode);
                                codeInfo.POptionCode.IVOptionCode = ivSnapshot.ProdCode;
                                codeInfo.POptionCode.IVMarket = ivSnapshot.MarketCode;
                                codeInfo.POptionCode.ExpireDate = item.ExpireDate;
                                codeInfo.POptionCode.ExpireMonth = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                            }
                            codeInfo.ExercisePriceString = GetExercisePriceString(item);
                        }
                    }
                }
                // OrderBy gives ascending strikes, and because it is stable, rows with equal
                // strikes but different dates or underlyings keep their insertion order.
                optionTCodes = new ObservableCollection<OTOptionTCode>(optionTCodes.OrderBy(n => n.ExercisePrice).ToList());
                return optionTCodes;
            }
        }

        /// <summary>
        /// Rounds the strike to three decimals, so 3.1234 becomes 3.123, and appends the "万" suffix
        /// only when ContractUnit is above 10000; a ContractUnit of exactly 10000 gets no suffix.
        /// </summary>
        public string GetExercisePriceString(QuoteSnapshot snapshot)
        {
            var exercisePrice = Math.Round(snapshot.ExercisePrice, 3);
            if (snapshot.ContractUnit > 10000)
            {
                return exercisePrice.ToString() + "万";
            }
            return exercisePrice.ToString();
        }

        /// <summary>
        /// Replaces AllColumnSubject with a fresh collection of twenty column definitions. Each
        /// pairs a Chinese heading with a property path on the call leg and a ColumnLocation from 0
        /// to 19 that gives its order. Because the property gets a new collection rather than a
        /// cleared one, anything bound to the old collection has to pick up the new value.
        /// </summary>
        public void GetColumnClass()
        {
            AllColumnSubject = new ObservableCollection<ColumnSubject>()
            {
                new ColumnSubject
                {
                    ColumnName = "合约代码",
                    ColumnCode = "COptionCode.OptionCode",
                    ColumnLocation = 0
                },
                new ColumnSubject
                {
                    ColumnName = "合约简称",
                    ColumnCode = "COptionCode.OptionName",
                    ColumnLocation = 1
                },
                new ColumnSubject
                {
                    ColumnName = "最新价",
                    ColumnCode = "COptionCode.LastPrice",
                    ColumnLocation = 2
                },
                new ColumnSubject
                {
                     ColumnName = "买价",
                    ColumnCode = "COptionCode.BuyPrice",
                    ColumnLocation = 3
                },
                new ColumnSubject
                {
                    ColumnName = "买量",
                    ColumnCode = "COptionCode.BuyAmount",
                    ColumnLocation = 4
                },
                new ColumnSubject
                {
                    ColumnName = "卖价",
                    ColumnCode = "COptionCode.SellPrice",
                    ColumnLocation = 5
                },
                new ColumnSubject
                {
                    ColumnName = "卖量",
                    ColumnCode = "COptionCode.SellAmount",
                    ColumnLocation = 6
                },
                new ColumnSubject
                {
                    ColumnName = "参考收盘价",
                    ColumnCode = "COptionCode.PreSettlementPrice",
                    ColumnLocation = 7
                },
                new ColumnSubject
                {
                    ColumnName = "成交量",
                    ColumnCode = "COptionCode.TotalAmount",
                    ColumnLocation = 8
                },
                new ColumnSubject
                {
                    ColumnName = "总持仓",
                    ColumnCode = "COptionCode.TotalPositionAmount",
                    ColumnLocation = 9
                },
                new ColumnSubject
                {
                    ColumnName = "理论价格",
                    ColumnCode = "COptionCode.TheoreticValue",
                    ColumnLocation = 10
                },
                new ColumnSubject
                {
                    ColumnName = "理论波动率",
                    ColumnCode = "COptionCode.TheoreticalIV",
                    ColumnLocation = 11
                },
                new ColumnSubject
                {
                    ColumnName = "波动率ASK",
                    ColumnCode = "COptionCode.AskIV",
                    ColumnLocation = 12
                },
                new ColumnSubject
                {
                    ColumnName = "波动率BID",
                    ColumnCode = "COptionCode.BidIV",
                    ColumnLocation = 13
                },
                new ColumnSubject
                {
                    ColumnName = "最新波动率",
                    ColumnCode = "COptionCode.LastIV",
                    ColumnLocation = 14
                },
                new ColumnSubject
                {
                    ColumnName = "Delta",
                    ColumnCode = "COptionCode.Delta",
                    ColumnLocation = 15
                },
                new ColumnSubject
                {
                     ColumnName="Gamma",
                    ColumnCode = "COptionCode.Gamma",
                    ColumnLocation = 16
                },
                new ColumnSubject
                {
                    ColumnName = "Vega",
                    ColumnCode = "COptionCode.Vega",
                    ColumnLocation = 17
                },
                new ColumnSubject
                {
                    ColumnName = "Theta",
                    ColumnCode = "COptionCode.Theta",
                    ColumnLocation = 18
                },
                new ColumnSubject
                {
                    ColumnName = "行权价",
                    ColumnCode = "COptionCode.ExercisePrice",
                    ColumnLocation = 19
                }
            };
        }
        /// <summary>
        /// 更新行情的处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void OnSnapshotReceived(object sender, QuoteSnapshot snapshot)
        {
            // The order of the tests matters. The first test excludes QH, so every QH snapshot
            // reaches the queue whether or not it has an Underlying. An empty Underlying in any
            // other market marks an underlying quote, and everything else is treated as an option
            // quote.
            try
            {
                //刷新期权行情
                if (string.IsNullOrEmpty(snapshot.Underlying) && snapshot.Mic != "QH")
                {
                    UpdateSubjectCodeData(snapshot);
                }
                else if (snapshot.Mic == "QH")
                {
                    QueueSnapshot(snapshot);
                }
                else
                {
                    UpdateOptionBaseData(snapshot);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the three handlers is logged with its stack trace and
                // swallowed, so one bad snapshot does not stop later ones from being handled.
                QuoteAdapterLogger.Logger.LogError(string.Format("{0}\nerror:{1}\nstacktrace:{2}", "OptionTOfferQuoteMonitor:0", ex.ToString(), ex.StackTrace));
            }
        }
        /// <summary>
        /// 更新基础信息
        /// </summary>
        /// <param name="snapshot"></param>
        public void UpdateOptionBaseData(QuoteSnapshot snapshot)
        {
            // The row is found by its call code when CallPut is "C" and by its put code otherwise;
            // a code that is not on the board returns without any change.
            OTOptionCode item = null;
            OTOptionTCode optionTCode = null, poptioncode = null;
            if (snapshot.CallPut == "C")
            {
                optionTCode = this.OptionTCodeInfos.FirstOrDefault(n => n.COptionCode.OptionCode == snapshot.ProdCode);
                if (optionTCode == null)
                {
                    return;
                } 
                item = optionTCode.COptionCode;

            }
            else
            {
                poptioncode = this.OptionTCodeInfos.FirstOrDefault(n => n.POptionCode.OptionCode == snapshot.ProdCode);
                if (poptioncode == null)
                {
                    return;
                } 
                item = poptioncode.POptionCode;

            }

            // Only the first book level is copied, so OfferInfos and BidInfos must each hold at
            // least one entry or the indexer throws. When this runs from OnSnapshotReceived, that
            // exception is logged there.
            item.LastPrice = snapshot.LastPrice;
            item.TotalAmount = snapshot.TotalAmount;
            item.SellAmount = snapshot.OfferInfos[0].Amount;
            item.SellPrice = snapshot.OfferInfos[0].Price;
            item.BuyAmount = snapshot.BidInfos[0].Amount;
            item.BuyPrice = snapshot.BidInfos[0].Price;
            item.LastPriceDisplay = snapshot.LastPrice;
            item.PreSettlementPrice = snapshot.PreSettlementPrice;
            // A Position of 0 falls back to TotalAmount: Position 0 with TotalAmount 500 shows
            // 500, while Position 120 shows 120.
            item.TotalPositionAmount = snapshot.Position == 0 ? snapshot.TotalAmount : snapshot.Position;
        }

        /// <summary>
        /// 更新合约数据
        /// </summary>
        /// <param name="snapshot"></param>
        private void UpdateSubjectCodeData(QuoteSnapshot snapshot)
        {
            // A snapshot whose ProdCode matches no SubjectCode is ignored. The book fields below
            // need at least one level each, as in UpdateOptionBaseData.
            var subject = SubjectCodeInfos.FirstOrDefault(n => n.SubjectCode == snapshot.ProdCode);
            if (subject != null)
            {
                subject.LastPrice = snapshot.LastPrice;
                subject.SubjectCode = snapshot.ProdCode;
                subject.SubjectName = snapshot.Name;
                subject.BuyAmount = snapshot.BidInfos[0].Amount;
                subject.SellAmount = snapshot.OfferInfos[0].Amount;
                subject.BuyPrice = snapshot.BidInfos[0].Price;
                subject.SellPrice = snapshot.OfferInfos[0].Price;
                subject.Change = snapshot.Change;
                subject.TotalPositionAmount = (decimal)snapshot.Position;
                subject.ExpireDate = snapshot.ExpireDate;
                subject.ChangeRatio = snapshot.ChangePct;
                subject.ExpireDate = snapshot.ExpireDate;
                subject.HighPrice = snapshot.HighPrice;
                subject.LowPrice = snapshot.LowPrice;
                // HoldAmount uses the same fallback from Position to TotalAmount as the option
                // legs, but stores the result as text.
                subject.HoldAmount = snapshot.Position == 0 ? snapshot.TotalAmount.ToString() : snapshot.Position.ToString();
                subject.MarketCode = snapshot.MarketCode;
                subject.PreClose = snapshot.PreClose;
                subject.LastPriceDisplay = snapshot.LastPrice;
                // PreSettlementPrice takes PreClose, so for an underlying both fields show the
                // previous close.
                subject.PreSettlementPrice = snapshot.PreClose;
            }
        }

        /// <summary>
        /// 更新所有期权隐含波动率
        /// </summary>
        /// <param name="snapshots"></param>
        private void UpdateOptionGreeks(List<QuoteSnapshot> snapshots)
        {
            // OptionTCodeInfos is copied while portfolioLock and then optionLock are held, taken
            // in that order here. The list is a copy, but the row objects are shared, so the
            // writes below change them outside both locks.
            List<OTOptionTCode> itemCodes = null;
            lock (this.portfolioLock)
            {
                lock (this.optionLock)
                {
                    itemCodes = this.OptionTCodeInfos.ToList();
                }
            }
            if (itemCodes == null)
            {
                return;
            }
            // ToDictionary throws if two rows share the same call code or the same put code. Rows
            // with a missing leg are left out of that leg's dictionary.
            var optionCodeDics = itemCodes.Where(n => !string.IsNullOrEmpty(n.COptionCode.OptionCode)).ToDictionary(n => n.COptionCode.OptionCode);
            var poptionCodeDics = itemCodes.Where(n => !string.IsNullOrEmpty(n.POptionCode.OptionCode)).ToDictionary(n => n.POptionCode.OptionCode);
            // Each snapshot is matched against the call codes first and then the put codes, and a
            // code found in neither is skipped.
            foreach (var item in snapshots)
            {
                OTOptionCode optionCode = null;
                if (!optionCodeDics.ContainsKey(item.ProdCode))
                {
                    if (!poptionCodeDics.ContainsKey(item.ProdCode))
                    {
                        continue;
                    }
                    else
                    {
                        optionCode = poptionCodeDics[item.ProdCode].POptionCode;
                    }
                }
                else
                {
                    optionCode = optionCodeDics[item.ProdCode].COptionCode;
                }
                optionCode.Delta = item.Delta;
                optionCode.Vega = item.Vega;
                optionCode.Gamma = item.Gamma;
                optionCode.TheoreticalIV = item.TheoIV;
                optionCode.TheoreticValue = item.TheoPrice;
                optionCode.Theta = item.Theta;
                optionCode.Rho = item.Rho;
                optionCode.Psi = item.Psi;
                optionCode.TimeValue = item.TimeValue;
                optionCode.Vanna = item.Vanna;
                optionCode.Volga = item.Volga;
                // LastIV is filled from the snapshot's LastPrice, not from any of its IV lists.
                optionCode.LastIV = (double)item.LastPrice;
                // Ask and bid IV come from the first level only. When a list is null or empty, the
                // leg keeps its previous value.
                if (item.IVOfferInfos != null && item.IVOfferInfos.Count > 0)
                {
                    optionCode.AskIV = item.IVOfferInfos[0].IV;
                }
                if (item.IVBidInfos != null && item.IVBidInfos.Count > 0)
                {
                    optionCode.BidIV = item.IVBidInfos[0].IV;
                }
            }
        }

        /// <summary>
        /// 缓存波动率行情并排队刷新
        /// </summary>
        /// <param name="snapshot"></param>
        private void QueueSnapshot(QuoteSnapshot snapshot)
        {
            // Under snapshotLock only the newest snapshot per ProdCode is kept, so a later quote
            // for a code replaces one that has not been consumed yet.
            lock (this.snapshotLock)
            {
                if (latestSnapshotsByCode.ContainsKey(snapshot.ProdCode))
                {
                    latestSnapshotsByCode[snapshot.ProdCode] = snapshot;
                }
                else
                {
                    latestSnapshotsByCode.TryAdd(snapshot.ProdCode, snapshot);
                }
            }
            // The flush is handed to eventQueue with pendingCount after the lock is released, so
            // the cache write never waits on the queue.
            eventQueue.AddEvent(pendingCount, null, FlushPendingSnapshots);
        }


        /// <summary>
        /// Applies the same greek and IV fields as UpdateOptionGreeks, but to the snapshots held in
        /// pendingSnapshotsByKey. It searches OptionTCodeInfos linearly for each snapshot instead
        /// of building dictionaries, and it takes no lock itself.
        /// </summary>
        public void UpdateOptionIVData()
        {
            // ToList copies the values first, so the loop runs over a fixed set even if
            // pendingSnapshotsByKey changes while it runs.
            foreach (var item in pendingSnapshotsByKey.Values.ToList())
            {
                OTOptionCode optionCode = null;
                var optioncode = this.OptionTCodeInfos.FirstOrDefault(n => n.COptionCode.OptionCode == item.ProdCode);
                if (optioncode == null)
                {
                    var poptioncode = this.OptionTCodeInfos.FirstOrDefault(n => n.POptionCode.OptionCode == item.ProdCode);
                    if (poptioncode == null)
                    {
                        continue;
                    }
                    else
                    {
                        optionCode = poptioncode.POptionCode;
                    }
                }
                else
                {
                    optionCode = optioncode.COptionCode;
                }

                optionCode.Delta = item.Delta;
                optionCode.Vega = item.Vega;
                optionCode.Gamma = item.Gamma;
                optionCode.TheoreticalIV = item.TheoIV;
                optionCode.TheoreticValue = item.TheoPrice;
                optionCode.Theta = item.Theta;
                optionCode.Rho = item.Rho;
                optionCode.Psi = item.Psi;
                optionCode.TimeValue = item.TimeValue;
                optionCode.Vanna = item.Vanna;
                optionCode.Volga = item.Volga;
                optionCode.LastIV = (double)item.LastPrice;
                if (item.IVOfferInfos != null && item.IVOfferInfos.Count > 0)
                {
                    optionCode.AskIV = item.IVOfferInfos[0].IV;
                }
                if (item.IVBidInfos != null && item.IVBidInfos.Count > 0)
                {
                    optionCode.BidIV = item.IVBidInfos[0].IV;
                }
            }
        }


        /// <summary>
        /// Expects exactly two items, an int side flag followed by an OTOptionTCode row. Any other
        /// count returns early, and items of other types make the casts throw.
        /// </summary>
        private void MenuItem_Click(List<object> data)
        {
            if (data == null || 2 != data.Count)
            {
                return;
            }
            int covType = (int)data[0];
            string optionCode = "";
            string marketCode = "";
            // A flag of 100 selects the call leg, and any other flag selects the put leg.
            if (covType == 100)
            {

                OTOptionTCode node = (OTOptionTCode)data[1];
                optionCode = node.COptionCode.OptionCode;
                marketCode = node.COptionCode.MarketCode;
            }
            else
            {
                OTOptionTCode node = (OTOptionTCode)data[1];
                optionCode = node.POptionCode.OptionCode;
                marketCode = node.POptionCode.MarketCode;
            }
            // Publishes the chosen leg's option code and market code as a TOfferQuoteCode through
            // the event aggregator, to be handled by any subscriber to that message.
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode { Code = optionCode, MarketCode = marketCode });
        }

        /// <summary>
        /// Returns the at-the-money IV of an underlying's options, scaled by 100.
        /// </summary>
        private double GetAtmIv(string prodcode)
        {
            QuoteSnapshot temp = new QuoteSnapshot();
            // When MarketType equals the Value of the first entry in MarketTypeList, options with
            // ExecutionType 0 are searched; otherwise only options with ExecutionType 1 are.
            if (this.MarketType == this.MarketTypeList.FirstOrDefault().Value)
            {
                // A candidate needs a positive OpenDate no later than its TradeDate, a
                // ProductClass equal to the current class's Value as an integer, and the given
                // underlying; the first match in list order is used. If none matches, temp is null
                // and reading its ProdCode below throws NullReferenceException.
                temp = this.ProductOptionList.Where(n => n.ExecutionType == 0 && n.OpenDate <= n.TradeDate && n.OpenDate > 0 && n.ProductClass == Convert.ToInt32(this.CurOptionClass.Value) && prodcode == n.Underlying).FirstOrDefault();
            }
            else
            {
                temp = this.ProductOptionList.Where(n => n.ExecutionType == 1 && n.OpenDate <= n.TradeDate && n.OpenDate > 0 && n.ProductClass == Convert.ToInt32(this.CurOptionClass.Value) && prodcode == n.Underlying).FirstOrDefault();
            }
            // The volatility quote is read from QH under the first such option's code prefixed with "OM". The
            // factor of 100 turns a fraction into percent, so 0.215 gives 21.5.
            return (double)(IuvContext.QuoteAdapter.GetSnapshot("OM" + temp.ProdCode, "QH", null, null).ATMIV * 100);
        }
    }
}
