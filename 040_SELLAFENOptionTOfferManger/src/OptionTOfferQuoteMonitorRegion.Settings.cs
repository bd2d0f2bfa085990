/*
 * Settings and view-maintenance logic for the option T-quote monitor: it exports to Excel, opens
 * per-option quote windows, narrows the T-quote strike list around the underlying's price, and
 * applies saved column groups. RefreshOptionTCodes runs under optionLock and rebuilds
 * OptionTCodeInfos before calling RefreshBaseOptionData. ApplyColumnVisibility runs under
 * portfolioLock. Settings flow from LoadSettings, which reads the JSON file, into ApplySettings,
 * which rebuilds ClassfiyAggregates. OnSetting also saves the edited settings between those two
 * steps, while ReloadSettings only loads and applies them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using SELLAFEN.OptionTOfferManger.Themes;
using IUV.Core;
using DevExpress.Xpf.Grid;
using IUV.Common.Models;

namespace SELLAFEN.OptionTOfferManger
{
    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        /// <summary>
        /// 导出
        /// </summary>
        private void ExportToFile()
        {
            // The filter allows only .xlsx; if the dialog is cancelled or closed, nothing is
            // exported.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "EXCEL档|*.xlsx";
            if (saveFileDialog.ShowDialog() == true)
            {
                string fileName = saveFileDialog.FileName;
                // The chosen path is passed unchanged to ExportPairsToFile, which writes the file.
                ExportPairsToFile(fileName);

            }
        }

        /// <summary>
        /// 行情
        /// </summary>
        /// <param name="code"></param>
        private void OpenOptionQuoteMonitor(OTOptionCode code)
        {
            if (code != null)
            {
                OptionTOfferOptionQuoteMonitor detailView = new OptionTOfferOptionQuoteMonitor();
                detailView.StockCodeKey = new QuoteCode {ProdCode=code.OptionCode,MarketCode=code.MarketCode };
                // The IV key and the variety entry always prefix the option code with "SH" and use
                // market "SH", whatever MarketCode the option carries; only StockCodeKey uses the
                // option's own market.
                detailView.IVStockCodeKey = new QuoteCode { ProdCode = "SH"+code.OptionCode , MarketCode = "SH" };
                detailView.CustomerVarietyInfos = new List<VarietyInfo> { new VarietyInfo( "SH"+code.OptionCode, "SH" + code.OptionCode, "SH") };
                // The option code opens the window itself, so a null code opens nothing.
                code.OpenQuoteMonitor(detailView);
            }
         }

        /// <summary>
        /// 预处理
        /// </summary>
        private void RefreshOptionTCodes()
        {
            // The whole rebuild holds optionLock, so other holders of that lock never see
            // OptionTCodeInfos in a half-built state.
            lock (optionLock)
            {
                ObservableCollection<OTOptionTCode> items = new ObservableCollection<OTOptionTCode>();
                ObservableCollection<OTOptionTCode> results = new ObservableCollection<OTOptionTCode>();
                ObservableCollection<OTOptionTCode> results1 = new ObservableCollection<OTOptionTCode>();
                // ExercisePriceNumber is either the literal "不限" or a numeric count of strikes;
                // any other text makes int.Parse below throw.
                if (ExercisePriceNumber == "不限")
                {
                    foreach (var item in this.TemoOptionTCodeInfos)
                    {
                        // In "不限" (unlimited) mode every strike is kept for any expiration listed in
                        // CurOptionExpirations, matched by expiry month (yyMM).
                        if (CurOptionExpirations.Where(o => o.ExpirationDateStr == item.ExerciseDate.ToString().Substring(2, 4)).FirstOrDefault() != null)
                        {
                            items.Add(item);
                        }
                    }
                    OptionTCodeInfos = new ObservableCollection<OTOptionTCode>(items.OrderBy(o => o.ExercisePrice).ToList());
             }
                else
                {
                    // Returning here leaves the list empty and skips RefreshBaseOptionData at the
                    // end.
                    if (TemoOptionTCodeInfos.Count == 0)
                    {
                        OptionTCodeInfos = new ObservableCollection<OTOptionTCode>();
                        return;
                    }
                    var subjectCodeInfo = this.SubjectCodeInfos.Where(MatchesTemoUnderlying).FirstOrDefault();
                    QuoteSnapshot snapshot = null;
                    // The underlying "HUS.CFF" is always quoted from market "SGX"; every other
                    // underlying uses its own MarketCode.
                    if (subjectCodeInfo.SubjectCode == "HUS.CFF")
                    {
                        snapshot = IuvContext.QuoteAdapter.GetSnapshot(subjectCodeInfo.SubjectCode, "SGX");
                    }
                    else
                    {
                        snapshot = IuvContext.QuoteAdapter.GetSnapshot(subjectCodeInfo.SubjectCode, subjectCodeInfo.MarketCode);
                    }

                    // A zero last price, as before the first trade, falls back to the previous
                    // close as the reference price.
                    double lastPrice = (double)snapshot.LastPrice == 0 ? (double)snapshot.PreClose : (double)snapshot.LastPrice;
                    List<double> expStr = new List<double>();
                    foreach (var item in TemoOptionTCodeInfos)
                    {
                        // Unlike the unlimited branch, only the first entry of
                        // CurOptionExpirations is matched here, so a single expiry month is shown.
                        if (this.CurOptionExpirations.Select(o => o.ExpirationDateStr).ToList().FirstOrDefault() == item.ExerciseDate.ToString().Substring(2, 4))
                        {
                            items.Add(item);
                        }
                    }
                    // Strikes are taken in the order of TemoOptionTCodeInfos; the straddle search
                    // below relies on that order being ascending.
                    var exp = items.Select(o => (double)o.ExercisePrice).ToList();
                    for (int i = 0; i < exp.Count(); i++)
                    {
                        if (i + 1 >= exp.Count())
                        {
                            break;
                        }
                        // This finds the first adjacent pair with exp[i] < lastPrice < exp[i+1].
                        // Example: strikes 2.0, 2.1, 2.2, 2.3, 2.4, last price 2.15 and a count of
                        // 4 give i = 1, then j = 0 adds 2.1 and 2.2, and j = 1 adds 2.0 and 2.3.
                        // If lastPrice equals a strike exactly, or lies outside the range, no pair
                        // matches and the result is empty.
                        if (exp[i + 1] > (double)lastPrice && exp[i] < (double)lastPrice)
                        {
                            // The count is halved with integer division, so 5 keeps at most 4
                            // strikes. Near either end of the list, the indexes that fall out of
                            // range are skipped, so fewer strikes are kept.
                            for (int j = 0; j < int.Parse(ExercisePriceNumber) / 2; j++)
                            {
                                if (i - j >= 0)
                                {
                                    expStr.Add(exp[i - j]);
                                }
                                if (i + 1 + j < exp.Count())
                                {
                                    expStr.Add(exp[i + 1 + j]);
                                }
                            }
                            break;
                        }
                    }

                    foreach (var item in items)
                    {
                        // Strikes are compared as exact doubles after casting from ExercisePrice.
                        if (expStr.Contains((double)item.ExercisePrice))
                        {
                            results.Add(item);
                        }
                    }



                    int num = 0;
                    // Sorting puts the kept strikes in ascending order, so the alternating CovType
                    // below runs from the lowest strike up.
                    expStr.Sort();
                    foreach (var itemexp in expStr)
                    {
                        OTOptionTCode item = results.Where(o => o.ExercisePrice == itemexp).FirstOrDefault();
                        if (item != null)
                        {
                            // CovType alternates 0, 1, 0, 1 across the kept strikes. It is copied
                            // to the call and the put, so both sides of a row share the same
                            // value.
                            item.CovType = num % 2;
                            item.COptionCode.CovType = item.CovType;
                            item.POptionCode.CovType = item.CovType;
                            results1.Add(item);
                            num++;
                        }
                    }
                    OptionTCodeInfos = new ObservableCollection<OTOptionTCode>(results1.OrderBy(o => o.ExercisePrice).ToList());

                }
               items = null;
               results = null;
               results1 = null;
               // Runs after either branch, still inside the lock, once OptionTCodeInfos is
               // replaced.
               RefreshBaseOptionData();
            }
        }

        /// <summary>
        /// 修改显示的字段
        /// </summary>
        private void ApplyColumnVisibility()
        {
            lock (portfolioLock)
            {
               // GetColumnClass runs first; ClassfiyAggregate is read only after it returns.
               GetColumnClass();
                // The group named "All" shows every column. Any other group shows exactly the
                // columns whose names appear in its Datails.
                if (ClassfiyAggregate.Name == "All")
                {
                    foreach (var item in AllColumnSubject)
                    {
                        item.IsVisible = true;
                    }
                }
                else
                {
                    foreach (var item in AllColumnSubject)
                    {
                        if (ClassfiyAggregate.Datails.Where(o=>o.Name==item.Name).FirstOrDefault()!=null)
                        {
                           item.IsVisible = true;
                        }
                        else
                        {
                            item.IsVisible = false;
                        }

                    }
                }



            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        public void OnSetting()
        {
            // The dynamic object carries the dialog window's properties; the dialog is shown 400
            // by 630, resizable by grip, and centred on the screen.
            dynamic settings = new System.Dynamic.ExpandoObject();
            settings.ResizeMode = ResizeMode.CanResizeWithGrip;
            settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            settings.SizeToContent = "Width";
            settings.Width = 400;
            settings.Height = 630;
            settings.WindowStyle = WindowStyle.SingleBorderWindow;
            // The same _path is reused for saving, so the edits go back to the file they were read
            // from.
            LoadSettings(out string _path, out OptionTOfferSettingRegion regionContainerTemplate);
            dynamic result =WindowHelper.ShowDialog(typeof(Window), regionContainerTemplate, OptionTOfferMangerThemeKeys.OptionTOfferSettingRegionTemplateKey, settings);
            // Only a true result saves and applies the settings; false or null leaves both the
            // file and the current column groups unchanged.
            if (result == true)
            {
                JsonHelper.Save(regionContainerTemplate,_path);
                ApplySettings(regionContainerTemplate);
            }
        }

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="_path"></param>
        /// <param name="regionContainerTemplate"></param>
        private void LoadSettings(out string _path, out OptionTOfferSettingRegion regionContainerTemplate)
        {
            string basePath = Directory.GetCurrentDirectory();

            // The settings file is resolved against the process's current directory, not the
            // executable's folder, so its location depends on the working directory.
            _path = Path.Combine(basePath, d60kiRiieQ);
            regionContainerTemplate = JsonHelper.Read<OptionTOfferSettingRegion>(_path);
            if (regionContainerTemplate == null)
            {
                regionContainerTemplate = new OptionTOfferSettingRegion { };
            }
            else
            {
                // When the file loads, the selected Portfolio is reset to the first saved
                // portfolio; a missing or unreadable file yields a fresh default object.
                regionContainerTemplate.Portfolio = regionContainerTemplate.Portfolios.FirstOrDefault();
            }
        }

        /// <summary>
        /// 初始化列聚类
        /// </summary>
        /// <param name="model"></param>
        private void ApplySettings(OptionTOfferSettingRegion model)
        {
            ObservableCollection<FiyAggregateClass> modelClassfiyAggregates = new ObservableCollection<FiyAggregateClass>();
            ObservableCollection<FiyAggregateClass> modelClassfiyAggregates1 = new ObservableCollection<FiyAggregateClass>();
            // The built-in groups from InitClass are listed before the user portfolios, and the
            // first of them becomes the selection.
            var DefaultClass = InitClass();
            foreach (var itemPortfolio in model.Portfolios)
            {
                FiyAggregateClass itemClass = new FiyAggregateClass { Name = itemPortfolio.Name, Datails = new List<ColumnSubject>() };
                foreach (var item in itemPortfolio.RightMonitors)
                {
                    // Saved column names with no match in AllColumnSubject are skipped silently,
                    // so a portfolio can end up with fewer columns than it saved.
                    ColumnSubject columnSubject = AllColumnSubject.Where(o => o.Name == item.Name).FirstOrDefault();
                    if (columnSubject != null)
                    {
                        itemClass.Datails.Add(columnSubject);
                    }
                }
                modelClassfiyAggregates.Add(itemClass);
            }
            foreach (var item in DefaultClass)
            {
                modelClassfiyAggregates1.Add(item);
            }
            foreach (var item in modelClassfiyAggregates)
            {
                modelClassfiyAggregates1.Add(item);
            }
            // The selection is always reset to the first default group, even if a user portfolio
            // was selected before.
            ClassfiyAggregate = DefaultClass.FirstOrDefault();
            ClassfiyAggregates = new ObservableCollection<FiyAggregateClass>(modelClassfiyAggregates1);

        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void ReloadSettings()
        {
            // Despite its name, basePath here holds the loaded settings object; nothing is saved
            // on this path.
            LoadSettings(out string _path, out OptionTOfferSettingRegion basePath);
            ApplySettings(basePath);
        }

       
    }
}
