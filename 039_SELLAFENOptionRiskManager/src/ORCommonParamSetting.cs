/*
 * Holds the common order and risk settings for the option risk manager: how long to wait before
 * re-entrusting orders for each instrument kind, which quote level and price offset to use when
 * buying or selling stocks, futures and options, a fund risk ratio warning and the implied
 * volatility type. All values are stored through the Editor base class's GetValue/SetValue. Save
 * writes the whole object to an "ic.setting" file under the STOG account's root path. The option
 * calculation DLL path is left out of that file and is written separately by Validate to a fixed
 * file under the application directory. CopyFrom moves edited values between instances.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.IO;
using Newtonsoft.Json;
using HSUCF.WPF.Core;
using SELLAFEN;
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using Microsoft.Win32;

namespace SELLAFEN.OptionRiskManager
{
    public class ORCommonParamSetting : Editor
    {
        /// <summary>
        /// Defaults before any saved file is applied: stock re-entrust time is 10000 and the other
        /// three are 3000. Buys start at the fifth bid level for stocks and options and the first
        /// bid for futures, and sells mirror this on the ask side. All offsets start at zero.
        /// </summary>
        public ORCommonParamSetting()
        {
            StockReEntrustTime = 10000;
            FutuReEntrustTime = 3000;
            OptionReEntrustTime = 3000;
            GroupReEntrustTime = 3000;

            StockBuyHandicap = Handicap.Bid5;
            StockBuyPriceOffset = 0;
            FutuBuyHandicap = FutureHandicap.Bid1;
            FutuBuyPriceOffset = 0;
            OptionBuyHandicap = Handicap.Bid5;
            OptionBuyPriceOffset = 0;
            StockSellHandicap = Handicap.Ask5;
            StockSellPriceOffset = 0;
            FutuSellHandicap = FutureHandicap.Ask1;
            FutuSellPriceOffset = 0;
            OptionSellHandicap = Handicap.Ask5;
            OptionSellPriceOffset = 0;
            MaxGroupTradeID = 0;
            // Seeds the path from the calculation module so the dialog shows the DLL currently in
            // use until the user imports another.
            OptionCalcPath = SELLAFEN.CalculateModule.GetOptionCalc.GetDllPath();
            this.IVType = IVType.THEORETICAL_IV;
        }

        public int StockReEntrustTime
        {
            get { return GetValue(() => StockReEntrustTime); }
            set { SetValue(() => StockReEntrustTime, value); }
        }
        public int FutuReEntrustTime
        {
            get { return GetValue(() => FutuReEntrustTime); }
            set { SetValue(() => FutuReEntrustTime, value); }
        }
        public int OptionReEntrustTime
        {
            get { return GetValue(() => OptionReEntrustTime); }
            set { SetValue(() => OptionReEntrustTime, value); }
        }
        public int GroupReEntrustTime
        {
            get { return GetValue(() => GroupReEntrustTime); }
            set { SetValue(() => GroupReEntrustTime, value); }
        }
        public Handicap StockBuyHandicap
        {
            get { return GetValue(() => StockBuyHandicap); }
            set { SetValue(() => StockBuyHandicap, value); }
        }
        public int StockBuyPriceOffset
        {
            get { return GetValue(() => StockBuyPriceOffset); }
            set { SetValue(() => StockBuyPriceOffset, value); }
        }
        public FutureHandicap FutuBuyHandicap
        {
            get { return GetValue(() => FutuBuyHandicap); }
            set { SetValue(() => FutuBuyHandicap, value); }
        }
        public int FutuBuyPriceOffset
        {
            get { return GetValue(() => FutuBuyPriceOffset); }
            set { SetValue(() => FutuBuyPriceOffset, value); }
        }
        public Handicap OptionBuyHandicap
        {
            get { return GetValue(() => OptionBuyHandicap); }
            set { SetValue(() => OptionBuyHandicap, value); }
        }
        public int OptionBuyPriceOffset
        {
            get { return GetValue(() => OptionBuyPriceOffset); }
            set { SetValue(() => OptionBuyPriceOffset, value); }
        }
        public Handicap StockSellHandicap
        {
            get { return GetValue(() => StockSellHandicap); }
            set { SetValue(() => StockSellHandicap, value); }
        }
        public int StockSellPriceOffset
        {
            get { return GetValue(() => StockSellPriceOffset); }
            set { SetValue(() => StockSellPriceOffset, value); }
        }
        public FutureHandicap FutuSellHandicap
        {
            get { return GetValue(() => FutuSellHandicap); }
            set { SetValue(() => FutuSellHandicap, value); }
        }
        public int FutuSellPriceOffset
        {
            get { return GetValue(() => FutuSellPriceOffset); }
            set { SetValue(() => FutuSellPriceOffset, value); }
        }
        public Handicap OptionSellHandicap
        {
            get { return GetValue(() => OptionSellHandicap); }
            set { SetValue(() => OptionSellHandicap, value); }
        }
        public int OptionSellPriceOffset
        {
            get { return GetValue(() => OptionSellPriceOffset); }
            set { SetValue(() => OptionSellPriceOffset, value); }
        }
        /// <summary>
        /// Not copied by CopyFrom, so an instance filled that way keeps its own value.
        /// </summary>
        public int MaxGroupTradeID
        {
            get { return GetValue(() => MaxGroupTradeID); }
            set { SetValue(() => MaxGroupTradeID, value); }
        }
        /// <summary>
        /// Nullable and never set in the constructor, so it stays null until it is loaded or
        /// copied.
        /// </summary>
        public double? FundRiskRatioWarning
        {
            get { return GetValue(() => FundRiskRatioWarning); }
            set { SetValue(() => FundRiskRatioWarning, value); }
        }
        /// <summary>
        /// Excluded from ic.setting, so it is not saved per account. It persists only through the
        /// file written in Validate.
        /// </summary>
        [JsonIgnore]
        public string OptionCalcPath
        {
            get { return GetValue(() => OptionCalcPath); }
            set { SetValue(() => OptionCalcPath, value); }
        }
        public IVType IVType
        {
            get { return GetValue(() => IVType); }
            set { SetValue(() => IVType, value); }
        }

        /// <summary>
        /// Always returns true, so validation never blocks the dialog. The path is saved to one
        /// location under AppContext.BaseDirectory, which makes it shared by every account, whereas
        /// Save writes per account.
        /// </summary>
        public override bool Validate()
        {
            string sUserConfigFile = Path.Combine(AppContext.BaseDirectory, @"Param/optioncalc1_0/OptionCalcParam.xml");
            JsonHelper.Save<string>(OptionCalcPath, sUserConfigFile);

            return true;
        }

        /// <summary>
        /// Each get builds a new RelayCommand. Setting DialogResult to false closes the dialog
        /// without accepting it.
        /// </summary>
        [JsonIgnore]
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    DialogResult = false;
                });
            }
        }

        /// <summary>
        /// Like CancelCommand, a fresh command is built on every read and it simply calls import.
        /// </summary>
        [JsonIgnore]
        public ICommand ImportCommand
        {
            get
            {
                return new RelayCommand(() => import());
            }
        }

        /// <summary>
        /// Container is cast through object to QCControl, so this works only when hosted by a
        /// QCControl. It also needs a STOG account to exist. For example, account ID "A1" gives
        /// GetRootPath("A1") combined with "ic.setting".
        /// </summary>
        public override void Save()
        {
            string stogAcID = ((QCControl)(object)Container).GetAccount(OptionGroupAccountType.STOG).AccountID;
            string fileName = Path.Combine(((QCControl)(object)Container).GetRootPath(stogAcID), @"ic.setting");
            JsonHelper.Save(this, fileName);
        }

        /// <summary>
        /// Any exception from creating or showing the dialog is swallowed and the method just
        /// returns. If the user cancels, ShowDialog returns false or null and OptionCalcPath keeps
        /// its old value.
        /// </summary>
        private void import()
        {
            // Configure open file dialog box
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "dll file (.dll)|*.dll"; // Filter files by extension

                // Show open file dialog box
                Nullable<bool> result = dlg.ShowDialog();

                // Process open file dialog box results
                if (result == true)
                {
                    // Only updates the property here. It reaches disk only when Validate runs.
                    OptionCalcPath = dlg.FileName;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Copies the timing, handicap, offset, warning and IV settings but skips MaxGroupTradeID
        /// and OptionCalcPath. Passing null throws on the first property read.
        /// </summary>
        public void CopyFrom(ORCommonParamSetting param)
        {
            StockReEntrustTime = param.StockReEntrustTime;
            FutuReEntrustTime = param.FutuReEntrustTime;
            OptionReEntrustTime = param.OptionReEntrustTime;
            GroupReEntrustTime = param.GroupReEntrustTime;

            StockBuyHandicap = param.StockBuyHandicap;
            StockBuyPriceOffset = param.StockBuyPriceOffset;
            FutuBuyHandicap = param.FutuBuyHandicap;
            FutuBuyPriceOffset = param.FutuBuyPriceOffset;
            OptionBuyHandicap = param.OptionBuyHandicap;
            OptionBuyPriceOffset = param.OptionBuyPriceOffset;
            StockSellHandicap = param.StockSellHandicap;
            StockSellPriceOffset = param.StockSellPriceOffset;
            FutuSellHandicap = param.FutuSellHandicap;
            FutuSellPriceOffset = param.FutuSellPriceOffset;
            OptionSellHandicap = param.OptionSellHandicap;
            OptionSellPriceOffset = param.OptionSellPriceOffset;
            FundRiskRatioWarning = param.FundRiskRatioWarning;
            this.IVType = param.IVType;
        }
    }
}
