/*
 * Builds the option quote monitor's lookup lists from the quote adapter: underlyings, option
 * products and their snapshots, expiry months, underlying subjects with historical and ATM
 * volatility, option classes, strike-count choices and column groups. Data flows in order:
 * LoadUnderlyingCodes fills AllSublectCodes, GetQuoteCodes turns those into the underlying filter
 * for GetProductList, and GetMonth groups the resulting ProductOptionList by expiry.
 * GetOptionClass must fill AllOptionClasss and CurOptionClass before GetMonth and GetSubjectCode
 * use them. Column groups come from InitClass, followed by entries read from TOfferSetting.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SELLAFEN.OptionTOfferManger
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using SELLAFEN.CalculateModule;
    using SELLAFEN.OptionBase;

    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using IUV.Adapter.Quote;
    using IUV.Common.Models;
    using IUV.Core;
    using IUV.Core.States;

    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        /// <summary>
        /// Returns one entry per distinct expiry month among products whose option class belongs to
        /// the current MarketType, sorted by month key.
        /// </summary>
        public ObservableCollection<OptionExpiration> GetMonth()
        {
            ObservableCollection<OptionExpiration> months = new ObservableCollection<OptionExpiration>();
            foreach (var item in this.ProductOptionList)
            {
                // Products with no matching class, or whose class is for another market type, are
                // skipped and add no month.
                OTOptionClass optionClass = null;
                // On these three markets a class is matched by NameMatching 2, and on the rest by
                // 0. An underlying code can contain several class names, and the first match in
                // AllOptionClasss wins.
                if (item.Mic == "XSHG" || item.Mic == "XSHE"
                    || item.Mic == "XZCE")
                {
                    optionClass = this.AllOptionClasss.Where(t => item.Underlying.ToUpper().Contains(t.Name.ToUpper()) && t.NameMatching == 2).FirstOrDefault();
                }
                else {
                    optionClass = this.AllOptionClasss.Where(t => item.Underlying.ToUpper().Contains(t.Name.ToUpper()) && t.NameMatching == 0).FirstOrDefault();
                }

                if (optionClass == null)
                {
                    continue;
                }

                if (optionClass.MarketType != this.MarketType)
                {
                    continue;
                }

                // The month key is four characters from index 2 of the expiry text, so text in
                // yyyyMMdd form yields yyMM; shorter text would make Substring throw.
                var month = item.ExpireDate.ToString().Substring(2, 4);
                // Only the first product seen for a month creates the entry, so ShowName,
                // ProdBelongType, EndTime and OptionClassKey come from that product.
                if (months.Where(t => t.Month == month).FirstOrDefault() == null)
                {
                    OptionExpiration fm = new OptionExpiration();
                    fm.Month = month;
                    fm.ShowName = item.ExerciseRange;
                    fm.ProdBelongType = item.ContractCflag;
                    fm.EndTime = item.EndTime;
                    fm.OptionClassKey = item.ReqInfo?.ReqSubject?.Key;
                    months.Add(fm);
                }
            }

            // The four-digit keys sort in date order as strings within one century.
            months = new ObservableCollection<OptionExpiration>(months.OrderBy(t => t.Month).ToList());
            return months;
        }

        /// <summary>
        /// 获取期权合约快照
        /// </summary>
        private void GetProductList()
        {
            // Asks for options across six markets and three RFV states, limited to the underlyings
            // in AllSublectCodes, so LoadUnderlyingCodes has to run first.
            var m = new OptionFilterParam()
            {
                CallPut = "",
                ExpireDate = null,
                MarketCodes = new List<string> { "XSHG", "XSHE", "XZCE", "XDCE", "XSGE", "CCFX" },
                RFVValues = new List<RFVValue> { RFVValue.RealTime, RFVValue.NotT, RFVValue.Closed },
                UnderlyingQuoteModels = this.GetQuoteCodes(),
            };

            IList<QuoteCode> temp = IuvContext.QuoteAdapter.GetProductList(m).Cast<QuoteCode>().ToList();
            // ProductOptionList is replaced with the snapshots of every listed product, and
            // GetMonth reads it from there.
            this.ProductOptionList = IuvContext.QuoteAdapter.GetSnapshot(temp.ToList());

        }

        /// <summary>
        /// Copies only ProdCode and MarketCode of each loaded underlying into a new QuoteCode.
        /// </summary>
        public IList<QuoteCode> GetQuoteCodes()
        {
            var quoteCodes = new List<QuoteCode>();
            foreach (var quoteSnapshot in this.AllSublectCodes)
            {
                var quoteCode = new QuoteCode()
                {
                    ProdCode = quoteSnapshot.ProdCode,
                    MarketCode = quoteSnapshot.MarketCode
                };

                quoteCodes.Add(quoteCode);
            }

            return quoteCodes;
        }

        /// <summary>
        /// Builds the subjects for CurOptionClass: underlyings on its UnderlyingMarketCode whose
        /// code contains the class name, case-insensitively, each with 10, 20, 45 and 60-bar
        /// historical volatility plus ATM IV.
        /// </summary>
        public ObservableCollection<HSQCOTSubjectCode> GetSubjectCode()
        {
            // Holding initLock keeps this from overlapping other code that takes the same lock.
            lock (initLock)
            {
                ObservableCollection<HSQCOTSubjectCode> subjects = new ObservableCollection<HSQCOTSubjectCode>();
                foreach (var quoteSnapshot in this.AllSublectCodes)
                {
                    if (this.CurOptionClass.UnderlyingMarketCode == quoteSnapshot.Mic && quoteSnapshot.ProdCode.ToUpper().Contains(this.CurOptionClass.Name.ToUpper()))
                    {
                        HSQCOTSubjectCode subject = new HSQCOTSubjectCode()
                        {
                            SubjectName = quoteSnapshot.Name,
                            SubjectCode = quoteSnapshot.ProdCode,
                            MarketCode=quoteSnapshot.Mic,
                            ExpireDate= quoteSnapshot.ExpireDate,
                        };

                        // The subject is added before any bars are fetched, so a subject whose
                        // fetch fails or returns nothing stays in the list with no HV or ATMVol
                        // values.
                        subjects.Add(subject);

                        IList<KLineInfo> infos = null;
                        try
                        {
                            // Daily bars from 100 days ago to yesterday, with both dates passed as
                            // yyyyMMdd numbers; an exception is logged and leaves infos null.
                            infos = IuvContext.QuoteAdapter.GetKLineByRange(quoteSnapshot.ProdCode.ToUpper(), quoteSnapshot.Mic, long.Parse(DateTime.Now.AddDays(-100).ToString("yyyyMMdd")),
                                   long.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")), KLinePeriod.Daily, RightRecoveryMode.After);
                        }
                        catch (Exception ex)
                        {
                            QuoteAdapterLogger.Logger.LogError( $"{MethodBase.GetCurrentMethod().Name} {ex.ToString()} {ex.StackTrace}");
                        }
                        

                        if (infos == null || infos.Count < 1)
                        {
                            continue;
                        }

                        int count = 10;
                        // Keeps the last count+1 bars, or every bar when fewer exist; with 70 bars
                        // and count 10 it skips 59 and keeps 11.
                        var infos2 = infos.Skip(Math.Max(0, infos.Count() - count - 1));
                        // The Garman-Klass estimator gets the window length as count and 245 as
                        // its last argument, and only the last value of the returned series is
                        // used.
                        var values = RealizedVolCalculator.GetLowFreqHisVol(infos2.Select(t => (double)t.ClosePrice).ToList(), infos2.Select(t => (double)t.OpenPrice).ToList(),
                            infos2.Select(t => (double)t.HighPrice).ToList(), infos2.Select(t => (double)t.LowPrice).ToList(), count,
                            LFHVEstimator.GarmanKlass, 245);

                        if (values!=null && values.Count>0)
                        {
                            // The value is shown as a percentage with two decimals, so 0.234567
                            // becomes 23.46.
                            subject.HV10Value = Math.Round(values.Last() * 100, 2, MidpointRounding.AwayFromZero);
                        }
 
                        //值波动率
                        count = 20;
                        infos2 = infos.Skip(Math.Max(0, infos.Count() - count - 1));

                        values = RealizedVolCalculator.GetLowFreqHisVol(infos2.Select(t => (double)t.ClosePrice).ToList(), infos2.Select(t => (double)t.OpenPrice).ToList(),
                            infos2.Select(t => (double)t.HighPrice).ToList(), infos2.Select(t => (double)t.LowPrice).ToList(), count,
                            LFHVEstimator.GarmanKlass, 245);

                        if (values != null && values.Count > 0)
                        {
                            subject.HV20Value = Math.Round(values.Last() * 100, 2, MidpointRounding.AwayFromZero);
                        }

                        //值波动率
                        count = 45;
                        infos2 = infos.Skip(Math.Max(0, infos.Count() - count - 1));

                        values = RealizedVolCalculator.GetLowFreqHisVol(infos2.Select(t => (double)t.ClosePrice).ToList(), infos2.Select(t => (double)t.OpenPrice).ToList(),
                            infos2.Select(t => (double)t.HighPrice).ToList(), infos2.Select(t => (double)t.LowPrice).ToList(), count,
                            LFHVEstimator.GarmanKlass, 245);

                        if (values != null && values.Count > 0)
                        {
                            subject.HV45Value = Math.Round(values.Last() * 100, 2, MidpointRounding.AwayFromZero);
                        }


                        //值波动率
                        count = 60;
                        infos2 = infos.Skip(Math.Max(0, infos.Count() - count - 1));

                        values = RealizedVolCalculator.GetLowFreqHisVol(infos2.Select(t => (double)t.ClosePrice).ToList(), infos2.Select(t => (double)t.OpenPrice).ToList(),
                            infos2.Select(t => (double)t.HighPrice).ToList(), infos2.Select(t => (double)t.LowPrice).ToList(), count,
                            LFHVEstimator.GarmanKlass, 245);

                        if (values != null && values.Count > 0)
                        {
                            subject.HV60Value = Math.Round(values.Last() * 100, 2, MidpointRounding.AwayFromZero);
                        }

 
                        subject.ATMVol = this.GetAtmIv(subject.SubjectCode).ToString();


                    }
                }

                // OrderBy is stable, so subjects with the same SubType keep their AllSublectCodes
                // order.
                return new ObservableCollection<HSQCOTSubjectCode>(subjects.OrderBy(t => t.SubType).ToList());
            }
        }

        /// <summary>
        /// 获取可交易的主体合约
        /// </summary>
        /// <returns></returns>
        private void LoadUnderlyingCodes()
        {
            // Replaces AllSublectCodes with the underlyings of the same six markets that
            // GetProductList queries.
            AllSublectCodes = IuvContext.QuoteAdapter.GetUnderlyingList(new List<string>() { "XSHG", "XSHE", "XZCE", "XDCE", "XSGE", "CCFX" }).ToList();
        }

        /// <summary>
        /// 获取对应现货
        /// </summary>
        /// <returns></returns>
        private void RefreshBaseOptionData()
        {
            // Fetches snapshots for BaseOptionQuoteList and passes each one to
            // UpdateOptionBaseData. The IV update runs once, after all of them.
            var res = IuvContext.QuoteAdapter.GetSnapshot(this.BaseOptionQuoteList);
            foreach (var item in res)
            {
                this.UpdateOptionBaseData(item);
            }
            this.UpdateOptionIVData();
        }

        /// <summary>
        /// The code gets the StrSKCodeHead prefix and the market is always StrSKMarket.
        /// </summary>
        public QuoteCode GetIVCode(string code, string market)
        {
            string Code = SELLAFENKeyStrings.StrSKCodeHead + code;
            return new QuoteCode(Code, SELLAFENKeyStrings.StrSKMarket);
        }

        /// <summary>
        /// Every class is added to AllOptionClasss whatever its market, but only those of the
        /// current MarketType are returned. CurOptionClass becomes the first of those, or null if
        /// there are none.
        /// </summary>
        public List<OTOptionClass> GetOptionClass()
        {
            List<OTOptionClass> Options = new List<OTOptionClass>();
            foreach (var item in this.OptionClassInfos)
            {
                OTOptionClass op = new OTOptionClass(item);
                if (item.MarketType == this.MarketType)
                {
                    Options.Add(op);
                }
                this.AllOptionClasss.Add(op);
            }
            this.CurOptionClass = Options.FirstOrDefault();
            return Options;
        }

        public void GetNumber()
        {
            // The last entry is the default selection, and the codes are refreshed right after it
            // is set.
            string[] nums = new string[] { "5", "10" ,"20", "50", "不限" };
            foreach (var item in nums)
            {
                this.ExercisePriceNumberList.Add(item);
            }
            this.ExercisePriceNumber = nums[nums.Count() - 1];
            this.RefreshOptionTCodes();
        }

        /// <summary>
        /// Built-in groups come first, then the groups from the settings file. The first group is
        /// selected and its columns are made visible; columns outside it are not hidden here. An
        /// empty list would make ClassfiyAggregate null and the loop throw.
        /// </summary>
        public void GetClassfiyAggregates()
        {
            this.ClassfiyAggregates = this.InitClass();
            this.InitClassfiyAggregates();

            this.ClassfiyAggregate = this.ClassfiyAggregates.FirstOrDefault();
            foreach (var ti in this.ClassfiyAggregate.Datails)
            {
                var dd = this.AllColumnSubject.Where(t => t.PropertyName == ti.PropertyName).FirstOrDefault();
                if (dd != null)
                {
                    dd.IsVisible = true;
                }

            }
        }

        public void InitClassfiyAggregates()
        {
            // The settings file is read from the process's current working directory. A null read
            // falls back to a default settings object, whose Portfolios is then iterated.
            var days = JsonHelper.Read<OptionTOfferSettingRegion>(Path.Combine(Directory.GetCurrentDirectory(), "TOfferSetting.json"));
            if (days == null)
            {
                days = new OptionTOfferSettingRegion();
            }

            foreach (var item in days.Portfolios)
            {
                FiyAggregateClass fi = new FiyAggregateClass()
                {
                    Name = item.Name,
                    Datails = new List<ColumnSubject>(),
                };
                // Columns whose PropertyName is not in AllColumnSubject are dropped, and the rest
                // keep the order listed in the file.
                foreach (var ti in item.RightMonitors)
                {
                    var dd = this.AllColumnSubject.Where(t => t.PropertyName == ti.PropertyName).FirstOrDefault();
                    if (dd != null)
                    {
                        fi.Datails.Add(dd);
                    }

                }
                this.ClassfiyAggregates.Add(fi);
            }
        }

        public ObservableCollection<FiyAggregateClass> InitClass()
        {
            ObservableCollection<FiyAggregateClass> ti = new ObservableCollection<FiyAggregateClass>();

            string[] Aggre = {"标的行情,成交,期权参考,OPTION参考,结算",
            "标的行情,成交,波动率,权利金,委买委卖,其他,OPTION参考,HV,时间价值,其他",
            "标的行情,成交,理论价格,隐含波幅,权利金,Delta,Gamma,Vega,Theta,OPTION参考,涨跌幅,-IV偏度,&末日参考,期权负债,实值期权,结算",
            "标的行情,成交,涨跌幅,波动率(iv),权利金,理论价格,HV,时间价值,区间,joint delta,joint gamma,joint vega,joint theta,tr delta,tr gamma,tr vega,tr theta,delta现,Beta,lever,委买委卖,OPTION参考,成交量,-iv偏度,-3sigma,-2sigma,-1sigma,&-财年-财年-财年,#累积权利金,#累积rebate,#权利金储备,-日风险控制-日风险控制-日风险控制-日风险控制,auto-hedge,&末日参考,实值期权,期权负债,盘中PnL,持仓PnL,结算",
            "不限"};

            foreach (var item in Aggre)
            {
                FiyAggregateClass fi = new FiyAggregateClass()
                {
                    Name = item,
                    Datails = new List<ColumnSubject>(),
                };
                // Each comma-separated name is matched against AllColumnSubject by PropertyName,
                // and unmatched names are dropped. The last string has no comma, so it is a single
                // name.
                var dd = fi.Name.Split(',');
                for (int i = 0; i < dd.Length; i++)
                {
                    var tt = this.AllColumnSubject.Where(t => t.PropertyName == dd[i]).FirstOrDefault();
                    if (tt != null)
                    {
                        fi.Datails.Add(tt);
                    }
                }

                // Group names keep the full comma-joined text, so a group is added even when none
                // of its names match a column.
                ti.Add(fi);
            }
            return ti;
        }
    }
}
