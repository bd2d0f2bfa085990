/*
 * Exports the option T-quote table to a ';'-separated text file and wraps the view model's command
 * handlers in try/catch blocks that log errors and show a message box. An export row puts the call
 * leg's chosen columns first, then its last price and code, the expiry and strike, the put's code
 * and last price, and finally the put's columns in the same order. The strike therefore sits in
 * the middle, with call and put columns mirrored around it. AppendColumnValues picks the columns
 * from the selected group, and GetColumnValue reads each one from an OTOptionCode.
 * FlushPendingSnapshots takes the snapshots collected so far under snapshotLock and hands them to
 * UpdateOptionGreeks.
 */
using SELLAFEN;
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.OptionTOfferManger
{
    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        /// <summary>
        /// Value-type key whose equality uses strp1 and only the part of the second argument before
        /// its first '.'. For example, ("a","123.X") equals ("a","123.Y"). strp1 must not be null
        /// when the key is hashed.
        /// </summary>
        internal struct QuoteKey
        {
            public string strp1 { get; private set; }
            public string strp2 { get; private set; }

            public QuoteKey(string x1, string x2)
                : this()
            {
                strp1 = x1;
                // A null or empty x2 becomes string.Empty, so strp2 is never null after
                // construction. "123.SH" and "123" both give "123".
                strp2 = string.IsNullOrEmpty(x2) ? string.Empty : x2.Split('.')[0];
                // Keeps the full second argument, suffix included. It takes no part in Equals or
                // GetHashCode.
                TempQcode = x2;
            }

            public string TempQcode
            {
                get;
                private set;
            }

            public override bool Equals(object obj)
            {
                if (!(obj is QuoteKey))
                    return false;

                QuoteKey p2 = (QuoteKey)obj;
                // TempQcode is ignored here, so keys that differ only after the dot count as the
                // same key.
                return (p2.strp1 == this.strp1 && p2.strp2 == this.strp2);
            }

            public override int GetHashCode()
            {
                // XOR of the two component hashes. It uses exactly the fields Equals compares, so
                // equal keys always hash alike.
                return strp1.GetHashCode() ^ strp2.GetHashCode();
            }
        }

        /// <summary>
        /// Writes one title line and then one line per call/put pair in OptionTCodeInfos. Each
        /// field inside a line is separated by ';'. If the file already exists it is overwritten.
        /// </summary>
        private void ExportPairsToFile(string filename)
        {
            try
            {
                System.IO.FileInfo info = new System.IO.FileInfo(filename);
                // Creates a missing target folder first. FileMode.Create below then truncates any
                // existing file.
                if (!info.Directory.Exists)
                {
                    info.Directory.Create();
                }
                using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (System.IO.StreamWriter wt = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                    {
                        // The tag line is always written first. With no OptionTCodeInfos entries,
                        // it is the only line in the file.
                        wt.WriteLine("FileTag=OptionFormat");
                        // The header is taken from the first row only. That works because the
                        // column choice depends on ClassfiyAggregate and not on the item, so every
                        // row has the same layout.
                        bool bneedviewtitle = true;
                        string strTitle = "";
                        foreach (var item in OptionTCodeInfos)
                        {
                            string strRow = "";

                            // Every field, including the first, is prefixed with ';', so each line
                            // starts with an empty field.
                            AppendColumnValues(ref strTitle, item.COptionCode, ref strRow);
                            //W写入最新价格

                            strTitle += ";";
                            strRow += ";" + item.COptionCode.LastPrice;


                            strTitle += ";";
                            strRow += ";" + item.COptionCode.OptionCode;

                            strTitle += ";";
                            // ExerciseDate and ExercisePrice are formatted with the current
                            // culture.
                            strRow += ";" + item.ExerciseDate.ToString();
                            strTitle += ";";
                            strRow += ";" + item.ExercisePrice.ToString();


                            strTitle += ";";
                            strRow += ";" + item.POptionCode.OptionCode;

                            //写入最新价格

                            strTitle += ";";
                            strRow += ";" + item.POptionCode.LastPrice;

                            // The put columns repeat the call column list, mirroring it around the
                            // strike.
                            AppendColumnValues(ref strTitle, item.POptionCode, ref strRow);

                            if (bneedviewtitle)
                            {
                                wt.WriteLine(strTitle);
                                bneedviewtitle = false;
                            }
                            wt.WriteLine(strRow);
                        }
                        wt.Close();
                    }
                }

                // Shown only after both streams are closed. It tells the user to replace ';' with
                // ',' when opening the file in a spreadsheet.
                System.Windows.MessageBox.Show(string.Format("{0}已成功保存到\n{1}，打开文件，请切换到英文输入法状态，使用==Ctrl+H== 快捷查找替换功能，将{2}换成{3}标识符。",filename,"比如Excel", ";", ",") ,"保存" ,System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
            catch (System.IO.IOException)
            {
                // An IOException, such as the file being held open by another program, gets a
                // message asking the user to close the file and save again. Any other exception is
                // only logged.
                System.Windows.MessageBox.Show(string.Format("{0}已成功保存到\n{1}，请使用Excel ==关闭== 打开的文件，并重新选择 保存 命令！", filename, "Excel"), "保存", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }

        private void AppendColumnValues(ref string strt ,OTOptionCode otcode ,ref string strr )
        {
            // The group named "全部字段" exports every AllColumnSubject entry in that list's order.
            // Any other group exports its own details in its own order.
            if (ClassfiyAggregate.Name == "全部字段")
            {
                foreach (var detail in AllColumnSubject)
                {
                    strt += ";" + detail.ColumnName;
                    double dValue = GetColumnValue(otcode, detail.ColumnCode);
                    strr += ";" + dValue;
                }
            }
            else
            {
                foreach (var detail in ClassfiyAggregate.Datails)
                {
                    //检验是否已经在全部字段范围
                    var temp = AllColumnSubject.Where(v => v.ColumnCode == detail.ColumnCode).FirstOrDefault();

                    if (temp != null)
                    {
                        strt += ";" + temp.ColumnName;
                        double dValue = GetColumnValue(otcode, temp.ColumnCode);
                        strr += ";" + dValue;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a column code to a value of the option. Any code not listed, including null,
        /// returns 0, so an unmapped column exports as 0 instead of failing.
        /// </summary>
        private double GetColumnValue(OTOptionCode otocode, string typeCode)
        {
            switch (typeCode)
            {
                case "OP.BIDPRICE":  return (double)otocode.BuyPrice ;
                case "OP.BIDVOLUME":  return otocode.BuyAmount ;
                case "OP.ASKPRICE":  return (double)otocode.SellPrice ;
                case "OP.ASKVOLUME":  return otocode.SellAmount;
                case "OP.TOTALQTY":  return (double)otocode.TotalAmount ;
                case "OP.IVTHEO":  return otocode.TheoreticalIV ;
                case "OP.IVLAST":  return otocode.LastIV ;
                case "OP.IVBID":  return otocode.BidIV ;
                case "OP.IVASK":  return otocode.AskIV ;
                case "OP.DELTA":  return otocode.Delta ;
                case "OP.VEGA":  return otocode.Vega ;
                case "OP.GAMMA":  return otocode.Gamma ;
                case "OP.THETA":  return otocode.Theta ;
                case "OP.RHO":  return otocode.Rho ;
                case "OP.VANNA":  return otocode.Vanna ;
                case "OP.VOLGA":  return otocode.Volga ;
                case "OP.PSI":  return otocode.Psi ;
                case "OP.VALUETHEO":  return otocode.TheoreticValue ;
                case "OP.HOLDQTY":  return (double)otocode.TotalPositionAmount ;
                case "OP.TIMEVALUE":  return otocode.TimeValue ;
                default:  return 0;
            }
        }

        /// <summary>
        /// Runs once per type, so a single eventQueue is shared by every instance.
        /// </summary>
        static OptionTOfferQuoteMonitorRegion()
        {
            eventQueue = new OEventQueue();
        }

        /// <summary>
        /// Acts only when MarketType is set and differs from the current market code. It also
        /// returns silently when CurOptionClass is null.
        /// </summary>
        private void NotifyMarketTypeChanged()
        {
            try
            {
                if (MarketType == null)
                    return;

                if (GetCurrentMarketCode() != MarketType)
                {
                    if (CurOptionClass == null)
                        return;

                    var monindfo = new OTMonitorInfo();
                    monindfo.MarketType = GetCurrentMarketCode();
                    monindfo.OptionClass = CurOptionClass.Name;

                    // The option classes are refreshed while the old market code is still current.
                    // The code is switched afterwards, and base data is reloaded last.
                    RefreshOptionClasses();

                    //更换
                    SetCurrentMarketCode(MarketType);

                    RefreshBaseOptionData();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor GetOptionOperationMessages Error:"));
            }
            
        }

        /// <summary>
        /// 监控某种类型的展示中的数据
        /// </summary>
        private void RefreshOptionData()
        {
            try
            {
                {
                    //代码刷新
                    RefreshExpirations();
                    // Expirations are refreshed before the base quote data is reloaded.
                    RefreshBaseOptionData();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor Monitor Error: "));
            }
        }

        private void ReloadAndRefresh()
        {
            try
            {
                // The T-code list is rebuilt before the base data is refreshed, and these two
                // steps run in this order.
                UpdateOptionTCodes();
                RefreshBaseOptionData();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor RquireLastQuote Error:"));
            }
        }

        /// <summary>
        /// Each of the small handlers from here on wraps one call. ExceptionHelper logs the failure
        /// and returns the message that is shown, with a tag naming the module.
        /// </summary>
        private void ApplySettings()
        {
            try
            {
                OnSetting();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor  Error:"));
            }
        }

        private void OnExport()
        {
            try
            {
                ExportToFile();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor  Error:"));
            }
        }

        private void OnExercisePriceNumberSelected()
        {
            try
            {
                // Choosing a strike count rebuilds the T-code rows.
                RefreshOptionTCodes();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor  Error:"));
            }
        }

        private void OnClassfiyAggregateSelected()
        {
            try
            {
                // Choosing a column group only changes which columns are visible. No data is
                // reloaded.
                ApplyColumnVisibility();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor ViewTradeData Error:"));
            }
        }

        private void ShowVixIndex()
        {
            try
            {
                OnVIXIndexShow();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "【报价模块】OptionTOfferQuoteMonitor ViewVIX Error:"));
            }
        }

        #region common
        
        /// <summary>
        /// Compares against the Underlying of the first TemoOptionTCodeInfos entry, so that
        /// collection must not be empty when this is called.
        /// </summary>
        private bool MatchesTemoUnderlying(HSQCOTSubjectCode item)
        {
            return item.SubjectCode == this.TemoOptionTCodeInfos.FirstOrDefault().Underlying;
        }

        private bool IsSameMarketType(OTOptionClass oc)
        {
            return oc.MarketType == MarketType;
        }

        private bool IsInCurrentMarket(IUV.Common.Models.QuoteSnapshot shockQuotation)
        {
            // Requires CurOptionClass to be set. It matches the snapshot's Mic against the class's
            // underlying market code.
            return shockQuotation.Mic == CurOptionClass.UnderlyingMarketCode;
        }

        private IUV.Common.Models.QuoteCode ConvertSnapshotToIvCode(IUV.Common.Models.QuoteSnapshot _shockQuotation)
        {
            // Builds the IV quote code from the snapshot's product and market codes.
            // ResolveIvCodeFromSnapshot below does the same.
            return GetIVCode(_shockQuotation.ProdCode, _shockQuotation.MarketCode);
        }

        private IUV.Common.Models.QuoteCode ConvertCodeToIvCode(IUV.Common.Models.QuoteCode _localOptionCode)
        {
            return GetIVCode(_localOptionCode.ProdCode, _localOptionCode.MarketCode);
        }


        private IUV.Common.Models.QuoteCode ResolveIvCodeFromSnapshot(IUV.Common.Models.QuoteSnapshot _shockQuotation)
        {
            return GetIVCode(_shockQuotation.ProdCode, _shockQuotation.MarketCode);
        }

        private bool IsMatchingMarketType(OTOptionClass oc)
        {
            // Same test as IsSameMarketType.
            return oc.MarketType == MarketType;
        }

        #endregion


        private void FlushPendingSnapshots(OEventItem item)
        {
            //合并数据且保证先后关系，由于这里面可以需要一些遍历工作，因此增加阻塞队列
            if (latestSnapshotsByCode.Count <= 1)
            {
                //如果一个快照都没有，那么开始遍历时也可能在收到数据
                System.Threading.Thread.Sleep(3);
            }

            List<IUV.Common.Models.QuoteSnapshot> listCodes = new List<IUV.Common.Models.QuoteSnapshot>();
            // Copying and clearing happen under one lock, so no entry added under snapshotLock can
            // fall between the copy and the clear and be lost.
            lock (snapshotLock)
            {
                listCodes = latestSnapshotsByCode.Values.ToList();
                latestSnapshotsByCode.Clear();
            }

            // Runs outside the lock, so new snapshots keep accumulating meanwhile. Each flush
            // handles only what arrived since the previous one.
            UpdateOptionGreeks(listCodes);
        }
    }
}
