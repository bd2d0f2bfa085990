/*
 * Backs a dialog that names a portfolio. Before showing it, the caller fills Portfolios with the
 * existing entries and sets Portfolio, isNew and the identifier. Pressing OK runs Validate, and
 * DialogResult becomes true only if the name passes. Validate shows its own message boxes. It
 * compares the name with every "|" removed against the existing names, and on success it stores
 * the stripped form back into Name.
 */
using SELLAFEN;
using SELLAFEN.HistoryImpliedVolatilityCorrelation;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace HistoryImpliedVolatilityCorrelation.Editors
{
    internal class PortfolioEditor : Editor
    {
        /// <summary>
        /// This value is only stored and returned here. Validate does not read it.
        /// </summary>
        private Guid identifier;
        /// <summary>
        /// Decides whether a name that matches an existing one is always rejected (new) or is
        /// allowed when it belongs to the portfolio being edited.
        /// </summary>
        private bool isNew;

        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        public Guid GetIdentifier()
        {
            return identifier;
        }

        public void SetIdentifier(Guid id)
        {
            identifier = id;
        }

        public OptionTPortfolio Portfolio
        {
            get { return GetValue(() => Portfolio); }
            set { SetValue(() => Portfolio, value); }
        }

        public ObservableCollection<OptionTPortfolio> Portfolios
        {
            get { return GetValue(() => Portfolios); }
            set { SetValue(() => Portfolios, value); }
        }

        public bool GetIsNew()
        {
            return isNew;
        }

        public void SetIsNew(bool value)
        {
            isNew = value;
        }

        public PortfolioEditor()
        {
            Portfolio = new OptionTPortfolio();
            Portfolios = new ObservableCollection<OptionTPortfolio>();
        }

        protected override void OnOK()
        {
            try
            {
                // If validation fails, DialogResult stays unset and the dialog stays open for
                // another try.
                if (Validate())
                {
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                // An exception is shown as a message and the dialog stays open.
                HSUCF.WPF.Controls.HsMessageBox.Show(ex.Message, "提示", MessageBoxButton.OK);
            }
        }

        public override bool Validate()
        {
            // The blank check runs on the raw name, before any "|" is removed.
            if (string.IsNullOrWhiteSpace(Name))
            {
                HSUCF.WPF.Controls.HsMessageBox.Show("请输入投资组合名称！", "提示", MessageBoxButton.OK);
                return false;
            }
            var str = RemoveSpecialString(Name);
            foreach (var item in Portfolios)
            {
                // The comparison is exact and case-sensitive. For example, "A|B" matches an
                // existing "AB".
                if (item.Name == RemoveSpecialString(Name))
                {
                    // For a new portfolio, any match is rejected. When editing, a match with the
                    // same Id is the portfolio itself, so the loop skips it.
                    if (GetIsNew())
                        HSUCF.WPF.Controls.HsMessageBox.Show("该投资组合名称已经存在！", "错误", MessageBoxButton.OK);
                    else
                        if (item.Id != this.Portfolio.Id)
                        HSUCF.WPF.Controls.HsMessageBox.Show("投资组合名称重复！", "错误", MessageBoxButton.OK);
                    else
                        continue;
                    return false;
                }
            }
            // After saving, the name no longer contains "|".
            this.Name = str;
            return true;
        }

        private string RemoveSpecialString(string val)
        {
            // Only "|" is removed. Spaces and other characters are kept.
            return val.Replace("|", "");
        }
    }
}
