/*
 * Holds the general order and option-calculation settings edited in a dialog: re-entrust
 * intervals, per-instrument price levels and offsets, quick-order confirmations, the IV choice and
 * running ID counters. The constructor fills defaults and reads the current calculation DLL path
 * and type lists from GetOptionCalc. OnImport can reload those lists from another DLL. OnOK first
 * asks for confirmation when IVType differs from the baseline CopyFrom recorded. It then runs
 * Validate, which writes the DLL path and IV type under Setup, and then Save, which writes this
 * object under the account root path and pushes the chosen types back into GetOptionCalc.
 */
using System;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using SELLAFEN.OptionCombTrade.Themes;
using SELLAFEN.CalculateModule;
using System.Windows.Input;
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 常规设置
    /// </summary>
    public class OTCommonParamSetting : Editor
    {
        /// <summary>
        /// Taken by Save so that two concurrent saves cannot interleave writing the settings file
        /// with updating GetOptionCalc.
        /// </summary>
        readonly object saveLocker;
        /// <summary>
        /// Shared by GetMaxGroupTradeID and GetAutoTradeOrderID so that each increment and read of
        /// a counter happens as one step; without it two callers could receive the same ID.
        /// </summary>
        readonly object QuoteItemIdLock = new object();
        public OTCommonParamSetting()
        {
           
            this.saveLocker = new object();
            // Default intervals are 10000 for stocks and 3000 for futures, options and groups;
            // CopyFrom or the dialog can overwrite them.
            this.StockReEntrustTime = 10000;
            this.FutuReEntrustTime = 3000;
            this.OptionReEntrustTime = 3000;
            this.GroupReEntrustTime = 3000;
            // Buy and sell defaults pick a price level for each instrument type with a zero
            // offset; futures use the separate FutureHandicap enum.
            this.StockBuyHandicap = Handicap.BuyFive;
            this.StockBuyPriceOffset = 0;
            this.FutuBuyHandicap = FutureHandicap.Buy1;
            this.FutuBuyPriceOffset = 0;
            this.OptionBuyHandicap = Handicap.BuyFive;
            this.OptionBuyPriceOffset = 0;

            this.StockSellHandicap = Handicap.SellSix;
            this.StockSellPriceOffset = 0;
            this.FutuSellHandicap = FutureHandicap.Sell2;
            this.FutuSellPriceOffset = 0;
            this.OptionSellHandicap = Handicap.SellSix;
            this.OptionSellPriceOffset = 0;
            this.OptionRiskRatio = 80;
            this.QuickEntrustAmount = 1;
            this.MaxWithDrawAndReEntrustTimes = 2;
            this.MaxNetExposure = 3;
            this.IVType = IVType.MAXDIFF;
            this.QuickWithDrawConfirm = true;
            this.QuickEntrustConfirm = true;
            // The ID counters start at 0, so the first GetMaxGroupTradeID call returns 1.
            this.MaxGroupTradeID = 0;
            this.AutoTradeOrderID = 0;
            this.HedgingMaxTradeID = 0;

            // The path and type lists come from GetOptionCalc's current state, so a new editor
            // shows whatever Save last pushed there until OnImport replaces them.
            OptionCalcPath = GetOptionCalc.GetDllPath();
            OptionGreekList = new ObservableCollection<Type>(GetOptionCalc.GetGreekTypes());
            OptionPriceSetList = new ObservableCollection<Type>(GetOptionCalc.GetOptionPriceings());
            GreekType = GetOptionCalc.OptionCalcType;
            AmericanType = GetOptionCalc.AmericanPriceType;
            EuropeanType = GetOptionCalc.EuropeanPriceType;
            // Prompting on an IV type change is on by default; OnOK can switch it off after the
            // confirmation dialog.
            IVTypeConfirm = true;
        }
        /// <summary>
        /// 股票报撤单间隔时间(秒)
        /// </summary>
        public int StockReEntrustTime
        {
            // Each property stores its value through the base Editor's GetValue and SetValue,
            // keyed by the property expression, rather than in a field of this class.
            get { return base.GetValue(() => this.StockReEntrustTime); }
            set { base.SetValue(() => this.StockReEntrustTime, value); }
        }
        /// <summary>
        /// 期货报撤单间隔时间(秒)
        /// </summary>
        public int FutuReEntrustTime
        {
            get { return base.GetValue(() => this.FutuReEntrustTime); }
            set { base.SetValue(() => this.FutuReEntrustTime, value); }

        }
        /// <summary>
        /// 期权报撤单间隔时间(秒)
        /// </summary>
        public int OptionReEntrustTime
        {
            get { return base.GetValue(() => this.OptionReEntrustTime); }
            set { base.SetValue(() => this.OptionReEntrustTime, value); }

        }

        /// <summary>
        /// 组合策略同步单时间(分)
        /// </summary>
        public int GroupReEntrustTime
        {
            get { return base.GetValue(() => this.GroupReEntrustTime); }
            set { base.SetValue(() => this.GroupReEntrustTime,value);  }
        }

        /// <summary>
        ///股票买入盘口档位
        /// </summary>
        public Handicap StockBuyHandicap
        {
            get { return base.GetValue(() => this.StockBuyHandicap); }
            set { base.SetValue(() => this.StockBuyHandicap, value); }
        }

        /// <summary>
        /// 股票买入价格偏移（点）
        /// </summary>
        public int StockBuyPriceOffset
        {
            get { return base.GetValue(() => this.StockBuyPriceOffset); }
            set { base.SetValue(() => this.StockBuyPriceOffset, value); }
        }
        /// <summary>
        /// 期货买入盘口档位
        /// </summary>
        public FutureHandicap FutuBuyHandicap
        {
            get { return base.GetValue(() => this.FutuBuyHandicap); }
            set { base.SetValue(() => this.FutuBuyHandicap, value); }
        }

        /// <summary>
        /// 期货买入价格偏移（点）
        /// </summary>
        public int FutuBuyPriceOffset
        {
            get { return base.GetValue(() => this.FutuBuyPriceOffset); }
            set { base.SetValue(() => this.FutuBuyPriceOffset, value); }
        }
        /// <summary>
        /// 期权买入盘口档位
        /// </summary>
        public Handicap OptionBuyHandicap
        {
            get { return base.GetValue(() => this.OptionBuyHandicap); }
            set { base.SetValue(() => this.OptionBuyHandicap, value); }
        }

        /// <summary>
        ///期权买入价格偏移（点）
        /// </summary>
        public int OptionBuyPriceOffset
        {
            get { return base.GetValue(() => this.OptionBuyPriceOffset); }
            set { base.SetValue(() => this.OptionBuyPriceOffset, value); }
        }
        /// <summary>
        /// 股票卖出盘口档位
        /// </summary>
        public Handicap StockSellHandicap
        {
            get { return base.GetValue(() => this.StockSellHandicap); }
            set { base.SetValue(() => this.StockSellHandicap, value); }
        }

        /// <summary>
        /// 股票卖出价格偏移（点）
        /// </summary>
        public int StockSellPriceOffset
        {
            get { return base.GetValue(() => this.StockSellPriceOffset); }
            set { base.SetValue(() => this.StockSellPriceOffset, value); }
        }

        /// <summary>
        ///期货卖出盘口档位
        /// </summary>
        public FutureHandicap FutuSellHandicap
        {
            get { return base.GetValue(() => this.FutuSellHandicap); }
            set { base.SetValue(() => this.FutuSellHandicap, value); }
        }

        /// <summary>
        /// 期货卖出价格偏移（点）
        /// </summary>
        public int FutuSellPriceOffset
        {
            get { return base.GetValue(() => this.FutuSellPriceOffset); }
            set { base.SetValue(() => this.FutuSellPriceOffset, value); }
        }
        /// <summary>
        /// 期权卖出盘口档位
        /// </summary>
        public Handicap OptionSellHandicap
        {
            get { return base.GetValue(() => this.OptionSellHandicap); }
            set { base.SetValue(() => this.OptionSellHandicap, value); }
        }

        /// <summary>
        /// 期权卖出价格偏移（点）
        /// </summary>
        public int OptionSellPriceOffset
        {
            get { return base.GetValue(() => this.OptionSellPriceOffset); }
            set { base.SetValue(() => this.OptionSellPriceOffset, value); }
        }
        /// <summary>
        /// 最大期权风险允许的极限风险
        /// </summary>
        public double OptionRiskRatio
        {
            get { return base.GetValue(() => this.OptionRiskRatio); }
            set { base.SetValue(() => this.OptionRiskRatio, value); }
        }

        /// <summary>
        /// 快速下单手数
        /// </summary>
        public int QuickEntrustAmount
        {
            get { return base.GetValue(() => this.QuickEntrustAmount); }
            set { base.SetValue(() => this.QuickEntrustAmount, value); }
        }

        /// <summary>
        /// 期权导入需要IV的一律按照此设置计算，不再重算;最大,最小,平均
        /// </summary>
        public IVType IVType
        {
            // OnOK compares this with IVTypeOld, and a change triggers the confirmation prompt
            // when IVTypeConfirm is true. Validate writes it to Setup/IVType.Json.
            get { return base.GetValue(() => this.IVType); }
            set
            {
                base.SetValue(() => this.IVType, value);
            }
        }

        /// <summary>
        /// 快速撤单确认方式：D双击撤单，S单击撤单
        /// </summary>
        public bool QuickWithDrawConfirm
        {
            get { return base.GetValue(() => this.QuickWithDrawConfirm); }
            set { base.SetValue(() => this.QuickWithDrawConfirm, value); }
        }
        /// <summary>
        /// 快速指令确认方式：D双击指令，S单击指令
        /// </summary>
        public bool QuickEntrustConfirm
        {
            get { return base.GetValue(() => this.QuickEntrustConfirm); }
            set { base.SetValue(() => this.QuickEntrustConfirm, value); }
        }
        /// <summary>
        /// 最大组合单交易号,累加后做为参考交易号
        /// </summary>
        public Int32 MaxGroupTradeID
        {
            // Advanced only by GetMaxGroupTradeID; CopyFrom leaves it untouched.
            get { return base.GetValue(() => this.MaxGroupTradeID); }
            set { base.SetValue(() => this.MaxGroupTradeID, value); }
        }
        /// <summary>
        /// 自动交易指令OrderID
        /// </summary>
        public Int32 AutoTradeOrderID
        {
            // Advanced only by GetAutoTradeOrderID, which combines it with the current date rather
            // than returning it directly.
            get { return base.GetValue(() => this.AutoTradeOrderID); }
            set { base.SetValue(() => this.AutoTradeOrderID, value); }
        }

        /// <summary>
        /// 期权计算模块路径
        /// </summary>
        [JsonIgnore]
        public string OptionCalcPath
        {
            // JsonIgnore keeps this out of the settings JSON. Validate persists it to
            // Setup/dllPath.Json, and Save passes it on through GetOptionCalc.DllPath.
            get { return base.GetValue(() => this.OptionCalcPath); }
            set { base.SetValue(() => this.OptionCalcPath, value); }
        }

        /// <summary>
        /// 期现套利最大交易序号
        /// </summary>
        public Int32 HedgingMaxTradeID
        {
            get { return base.GetValue(() => this.HedgingMaxTradeID); }
            set { base.SetValue(() => this.HedgingMaxTradeID, value); }
        }

        /// <summary>
        /// 导入时确认替换现有IV方式
        /// </summary>
        public bool IVTypeConfirm
        {
            // When false, OnOK skips the IV confirmation dialog entirely and accepts any IVType
            // change.
            get { return base.GetValue(() => this.IVTypeConfirm); }
            set { base.SetValue(() => this.IVTypeConfirm, value); }
        }   
        /// <summary>
        /// 最大撤单次数
        /// </summary>
        public int MaxWithDrawAndReEntrustTimes
        {
            get { return base.GetValue(() => this.MaxWithDrawAndReEntrustTimes); }
            set { base.SetValue(() => this.MaxWithDrawAndReEntrustTimes, value); }
        }
        /// <summary>
        /// 最大Net暴露
        /// </summary>
        public int MaxNetExposure
        {
            get { return base.GetValue(() => this.MaxNetExposure); }
            set { base.SetValue(() => this.MaxNetExposure, value); }
        }

        /// <summary>
        /// Greek-calculation types read from the calculation DLL; the constructor fills this list
        /// and OnImport replaces it with the types from the chosen file.
        /// </summary>
        public ObservableCollection<Type> OptionGreekList
        {
            get { return base.GetValue(() => this.OptionGreekList); }
            set { base.SetValue(() => this.OptionGreekList, value); }
        }

        public ObservableCollection<Type> OptionPriceSetList
        {
            get { return base.GetValue(() => this.OptionPriceSetList); }
            set { base.SetValue(() => this.OptionPriceSetList, value); }
        }

        /// <summary>
        /// Save copies GreekType, AmericanType and EuropeanType into GetOptionCalc and then calls
        /// GetOptionCalc.Save.
        /// </summary>
        public Type GreekType
        {
            get { return base.GetValue(() => this.GreekType); }
            set { base.SetValue(() => this.GreekType, value); }
        }
        public Type AmericanType
        {
            get { return base.GetValue(() => this.AmericanType); }
            set { base.SetValue(() => this.AmericanType, value); }
        }
        public Type EuropeanType
        {
            get { return base.GetValue(() => this.EuropeanType); }
            set { base.SetValue(() => this.EuropeanType, value); }
        }

        /// <summary>
        /// The constructor sets neither cost value, but CopyFrom copies both.
        /// </summary>
        public double OptionOpenCost
        {
            get { return base.GetValue(() => this.OptionOpenCost); }
            set { base.SetValue(() => this.OptionOpenCost, value); }
        }

        public double OptionCloseCost
        {
            get { return base.GetValue(() => this.OptionCloseCost); }
            set { base.SetValue(() => this.OptionCloseCost, value); }
        }

        [JsonIgnore]
        public ICommand CancelCommand
        {
            // Each get builds a new RelayCommand; JsonIgnore keeps the commands out of the saved
            // settings.
            get { return new RelayCommand(this.OnCancel); }
        }

        [JsonIgnore]
        public ICommand ImportCommand
        {
            get { return new RelayCommand(this.OnImport); }
        }

        private void OnCancel()
        {
            // Closes the dialog with a false result without saving anything.
            this.DialogResult = false;
        }

        private void OnImport()
        {
            try
            {
                // Lets the user pick a calculation DLL and reloads the greek and pricing type
                // lists from it.
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "dll (*.dll)|*.dll";
                bool? result = dlg.ShowDialog();
                // ShowDialog returns null or false when the user cancels, and in that case nothing
                // changes.
                if (result.HasValue && result.Value)
                {
                    // Both lists are built before any property is assigned, so if reading the
                    // chosen DLL throws, the path and lists keep their old values and only the
                    // message box appears.
                    ObservableCollection<Type> greekList = new ObservableCollection<Type>(GetOptionCalc.GetGreekTypes(dlg.FileName));
                    ObservableCollection<Type> priceSetList = new ObservableCollection<Type>(GetOptionCalc.GetOptionPriceings(dlg.FileName));
                    OptionCalcPath = dlg.FileName;
                    OptionGreekList = greekList;
                    OptionPriceSetList = priceSetList;
                }
            }
            catch (Exception ex)
            {
                ((QCControl)base.Container).MessageBox.Show(ex.Message, "参数设置异常", MessageBoxButton.OK, MessageBoxImage.Error);
                
            }           
        }
        /// <summary>
        /// Returns the AccountID of the container's MITENEX account, or an empty string when
        /// GetAccount finds none; the account is looked up twice, once to test and once to read.
        /// </summary>
        string GetAuthority()
        {
            string authority = "";
            if(((QCControl)this.Container).GetAccount(OptionGroupAccountType.MITENEX) != null)
            {
                authority = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.MITENEX).AccountID;
            }

            return authority;
        }

        public override void Save()
        {
            lock (saveLocker)
            {
                // Resolved on every save, so the file location follows whichever MITENEX account
                // the container holds at that moment.
                string authority = GetAuthority();
                // The settings file sits under the root path for the MITENEX account ID, or for an
                // empty ID when no such account exists.
                string file = Path.Combine(((QCControl)this.Container).GetRootPath(authority), SettingFileNames.CommonParamSetting);
                // The JSON is written before GetOptionCalc is updated; if writing throws,
                // GetOptionCalc keeps its previous types and path.
                JsonHelper.Save(this, file);
                GetOptionCalc.OptionCalcType = this.GreekType;
                GetOptionCalc.AmericanPriceType = AmericanType;
                GetOptionCalc.EuropeanPriceType = EuropeanType;
                GetOptionCalc.DllPath = OptionCalcPath;
                // Persists GetOptionCalc's own state only after all four of its members above have
                // been set.
                GetOptionCalc.Save();
            }
        }

        public override bool Validate()
        {
            // The paths are relative, so the Setup files land under the process's current
            // directory. Validate performs no checks and always returns true, so OnOK always goes
            // on to Save.
            string file = Path.Combine("Setup", "dllPath.Json");
            JsonHelper.Save(this.OptionCalcPath, file);
            string IVTypeFile= Path.Combine("Setup", "IVType.Json");
            JsonHelper.Save(this.IVType, IVTypeFile);
            return true;
        }

        /// <summary>
        /// 获取下一个组合编号
        /// </summary>
        /// <returns></returns>
        public Int32 GetMaxGroupTradeID()
        {
            // The increment and the read happen under the same lock, so concurrent callers each
            // get a distinct number.
            lock (QuoteItemIdLock)
            {
                this.MaxGroupTradeID += 1;
                // Returns the incremented value: with the counter at 41, the call stores 42 and
                // returns 42.
                return this.MaxGroupTradeID;
            }
        }

        /// <summary>
        /// 获取下一个自动交易指令ID
        /// </summary>
        /// <returns></returns>
        public Int32 GetAutoTradeOrderID()
        {
            lock (QuoteItemIdLock)
            {
                this.AutoTradeOrderID += 1;
                DateTime dt = DateTime.Now;
                // The current date, formatted and parsed as an integer, is shifted three decimal
                // places and the counter is added, so a parsed date D with the counter at 7 yields
                // D*1000 + 7.
                return int.Parse(dt.ToString(OTConstant.FORMAT_DATE))*1000+ this.AutoTradeOrderID;
            }
        }

        /// <summary>
        /// 拷贝参数
        /// </summary>
        /// <param name="param"></param>
        public void CopyFrom(OTCommonParamSetting param)
        {
            // Copies only the editable settings; the ID counters, OptionCalcPath, the type lists
            // and the selected calculation types are left as they are.
            this.StockReEntrustTime = param.StockReEntrustTime ;
            this.FutuReEntrustTime = param.FutuReEntrustTime ;
            this.OptionReEntrustTime = param.OptionReEntrustTime;
            this.GroupReEntrustTime = param.GroupReEntrustTime;
            this.StockBuyHandicap = param.StockBuyHandicap;
            this.StockBuyPriceOffset = param.StockBuyPriceOffset;
            this.FutuBuyHandicap = param.FutuBuyHandicap;
            this.FutuBuyPriceOffset = param.FutuBuyPriceOffset;
            this.OptionBuyHandicap = param.OptionBuyHandicap;
            this.OptionBuyPriceOffset = param.OptionBuyPriceOffset;

            this.StockSellHandicap = param.StockSellHandicap;
            this.StockSellPriceOffset = param.StockSellPriceOffset;
            this.FutuSellHandicap = param.FutuSellHandicap;
            this.FutuSellPriceOffset = param.FutuSellPriceOffset;
            this.OptionSellHandicap = param.OptionSellHandicap;
            this.OptionSellPriceOffset = param.OptionSellPriceOffset;
            this.OptionRiskRatio = param.OptionRiskRatio;
            this.IVType = param.IVType;
            this.QuickEntrustAmount = param.QuickEntrustAmount;
            this.MaxWithDrawAndReEntrustTimes = param.MaxWithDrawAndReEntrustTimes;
            this.OptionCloseCost = param.OptionCloseCost;
            this.OptionOpenCost = param.OptionOpenCost;
            this.MaxNetExposure = param.MaxNetExposure;
            this.QuickWithDrawConfirm = param.QuickWithDrawConfirm;
            this.QuickEntrustConfirm = param.QuickEntrustConfirm;
            this.IVTypeConfirm = param.IVTypeConfirm;
            // Records the copied IV type as the baseline that OnOK compares against.
            IVTypeOld = this.IVType;
        }

        /// <summary>
        /// Until CopyFrom runs, this holds the default IVType value.
        /// </summary>
        private IVType IVTypeOld;

        protected override void OnOK()
        {
            try
            {
                // The prompt appears only when prompting is enabled and the IV type differs from
                // the CopyFrom baseline.
                if(IVTypeConfirm && this.IVType != IVTypeOld)
                {
                    QCControl qCControl = (QCControl)this.Container;
                    dynamic winStyle = new System.Dynamic.ExpandoObject();
                    winStyle.ResizeMode = ResizeMode.NoResize;
                    winStyle.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    winStyle.ConfirmInfo = "Confirm Config";
                    OTConfirm cfm = new OTConfirm();
                    cfm.SetContainer(qCControl);
                    // IsConfirm starts false, and whatever value the dialog leaves in it decides
                    // IVTypeConfirm below.
                    cfm.IsConfirm = false;
                    cfm.ConfirmInfo = "期权导入时默认IV类型发生变更,是否确认需要使用新的IV类型进行替换\r\n\r\n";

                    bool YesOrNo = (bool)WindowHelper.ShowDialog(
                             qCControl.WindowType, cfm,
                             OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey, winStyle,
                             qCControl.Owner);

                    // On refusal the IV type reverts to the baseline and the method returns
                    // without validating, saving or closing the dialog.
                    if (!YesOrNo)
                    {
                        this.IVType = this.IVTypeOld;
                        return;
                    }
                    // If the dialog set IsConfirm to true, IVTypeConfirm becomes false and later
                    // IV type changes skip this prompt.
                    this.IVTypeConfirm = !cfm.IsConfirm;
                }

                // Validate runs before Save, so the Setup files are already written even if Save
                // then throws.
                if (!this.Validate())
                {
                    return;
                }
                else
                {
                    this.Save();
                    // Only a completed save closes the dialog with true; an exception from any
                    // step lands in the catch and shows a message box instead.
                    this.DialogResult = true;
                }

            }
            catch (Exception ex)
            {
                ((QCControl)base.Container).MessageBox.Show(ex.Message, "参数设置异常", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
