/*
 * Dialog for entering hedge amounts for one option class entry. InitHoldInputWindow builds an
 * input row from each of the entry's hedging codes, and changing a row's hedging amount recomputes
 * its LessAmount. Validate rebuilds the entry's underlying hedging codes from the rows with a
 * nonzero amount. InitHoldInputWindow must run before Validate, because Validate writes into the
 * entry it stores.
 */
using HSUCF.WPF.Core;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SELLAFEN.OptionRiskManager
{
    public class ORHoldInputWindow : Editor
    {
        public ORHoldInputWindow()
        {
            this.HedgingCodeInfos = new ObservableCollection<ORHoldInputCode>();
        }

        /// <summary>
        /// 保值对冲参数窗口监控合约信息
        /// </summary>
        public ObservableCollection<ORHoldInputCode> HedgingCodeInfos
        {
            get { return this.GetValue(() => this.HedgingCodeInfos); }
            set { this.SetValue(() => this.HedgingCodeInfos, value); }
        }

        /// <summary>
        /// Set by InitHoldInputWindow; Validate writes into its EntrustInfos and
        /// UnderlyingCodeInfos.
        /// </summary>
        ORHoldHedgingOptionClass _HedgingOptionClassInfo;
        public ICommand CancelCommand
        {
            // Each read of the property returns a new command instance.
            get { return new RelayCommand(this.CancelCommandExc); }
        }

        public ICommand HedgingAmountChangedCommand
        {
            get { return new RelayCommand<ORHoldInputCode>(this.HedgingAmountChangedCommandExc); }
        }

        /// <summary>
        /// 保值数量发生变化
        /// 自动计算：买方向增仓数量/平仓数量
        /// 卖方向增仓数量/平仓数量
        /// </summary>
        /// <param name="p"></param>
        private void HedgingAmountChangedCommandExc(ORHoldInputCode p)
        {
            // A null row from the binding is ignored.
            if (p ==null)
            {
                return;
            }
            if (p.HedgingAmount == 0)
            {
                p.LessAmount=0;
            }
            else if (p.HedgingAmount<0)
            {
                // For a negative hedge, the amount is the part that exceeds the sell holding; for
                // example, hedge -10 with sell hold 6 gives 4. The hold is cast from long to int.
                p.LessAmount = -p.HedgingAmount - (int)p.SellHoldAmount;

            }
            else
            {
                // For a positive hedge it is the part above the buy holding; for example, hedge 8
                // with buy hold 10 gives -2, which the clamp below turns into 0.
                p.LessAmount = p.HedgingAmount- (int)p.BuyHoldAmount;
            }

            if (p.LessAmount<0)
            {
                p.LessAmount = 0;
            }



        }
        /// <summary>
        /// 初始化作相关信息
        /// </summary>
        /// <param name="holdHedgingOptionClass"></param>
        public void InitHoldInputWindow(ORHoldHedgingOptionClass holdHedgingOptionClass)
        {
            this._HedgingOptionClassInfo = holdHedgingOptionClass;

            // Copies the current holdings into new rows, which are appended to the existing
            // collection.
            foreach (ORSubjectCode oRSubjectCode in holdHedgingOptionClass.HedgingCodeInfos)
            {
                ORHoldInputCode oRHoldInputCode = new ORHoldInputCode();

                oRHoldInputCode.UnderlyingCode = oRSubjectCode;
                oRHoldInputCode.SubjectCode = oRSubjectCode.SubjectCode;
                oRHoldInputCode.SubjectName = oRSubjectCode.SubjectName;
                oRHoldInputCode.BuyHoldAmount = oRSubjectCode.BuyHoldAmount;
                oRHoldInputCode.SellHoldAmount = oRSubjectCode.SellHoldAmount;

                this.HedgingCodeInfos.Add(oRHoldInputCode);

            }

        }

        public override bool Validate()
        {
            // Both collections are cleared first, so earlier entrusts and codes are dropped even
            // when every row is zero.
            this._HedgingOptionClassInfo.EntrustInfos.Clear();
            this._HedgingOptionClassInfo.UnderlyingCodeInfos.Clear();

            foreach ( ORHoldInputCode oRHoldInputCode in this.HedgingCodeInfos )
            {
                // Rows with a zero hedge amount produce no underlying code.
                if (oRHoldInputCode.HedgingAmount != 0)
                {
                    ORHedgingUnderlyingCode oRHedgingUnderlyingCode = new ORHedgingUnderlyingCode();
                    oRHedgingUnderlyingCode.SubjectCode = oRHoldInputCode.SubjectCode;
                    oRHedgingUnderlyingCode.UnderlyingCode = oRHoldInputCode.UnderlyingCode;
                    oRHedgingUnderlyingCode.OptionClass = this._HedgingOptionClassInfo.OptionClassInfo;

                    // Passes the signed amount so the new code takes the hedge direction from the
                    // sign.
                    oRHedgingUnderlyingCode.UpdateHold(oRHoldInputCode.HedgingAmount);

                    this._HedgingOptionClassInfo.UnderlyingCodeInfos.Add(oRHedgingUnderlyingCode);

                }

            }






            // Always accepts, with no checks on the rows.
            return true;
        }

        private void CancelCommandExc()
        {
            // Closes the dialog as cancelled; Validate is not run on this path.
            this.DialogResult = false;
        }

    }
}
