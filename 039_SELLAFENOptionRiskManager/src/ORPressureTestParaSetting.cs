/*
 * Holds the bounds and steps of a pressure-test grid: a volatility range and an underlying-price
 * range in percent, each with its step, all stored through the Editor base's GetValue and
 * SetValue. Validate reports the first rule the values break in a message box, Save writes the
 * whole object as JSON to a file under the current account's root folder, and CopyFrom loads
 * values from another instance. Validate and Save both read Container as a QCControl.
 */
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace SELLAFEN.OptionRiskManager
{
    public class ORPressureTestParaSetting : Editor
    {
        /// <summary>
        /// Vol最小变动范围
        /// </summary>
        public double VolMinRange { get => GetValue(() => VolMinRange); set => SetValue(() => VolMinRange, value); }
        /// <summary>
        /// Vol最大变动范围
        /// </summary>
        public double VolMaxRange { get => GetValue(() => VolMaxRange); set => SetValue(() => VolMaxRange, value); }
        /// <summary>
        /// Vol变动步长
        /// </summary>
        public double VolStep { get => GetValue(() => VolStep); set => SetValue(() => VolStep, value); }
        /// <summary>
        /// 标的最小价格变动范围（%）
        /// </summary>
        public double UnderlyingPriceMinRange { get => GetValue(() => UnderlyingPriceMinRange); set => SetValue(() => UnderlyingPriceMinRange, value); }
        /// <summary>
        /// 标的最大价格变动范围（%）
        /// </summary>
        public double UnderlyingPriceMaxRange { get => GetValue(() => UnderlyingPriceMaxRange); set => SetValue(() => UnderlyingPriceMaxRange, value); }
        /// <summary>
        /// 标的价格变动步长（%）
        /// </summary>
        public double UnderlyingPriceStep { get => GetValue(() => UnderlyingPriceStep); set => SetValue(() => UnderlyingPriceStep, value); }

        /// <summary>
        /// 取消
        /// </summary>
        [JsonIgnore]
        public ICommand CancelCommand => new RelayCommand(ExecCancel);

        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="param"></param>
        public void CopyFrom(ORPressureTestParaSetting param)
        {
            // Assigns through the property setters, so the base SetValue runs for each of the six
            // values; param must not be null.
            VolMinRange = param.VolMinRange;
            VolMaxRange = param.VolMaxRange;
            VolStep = param.VolStep;
            UnderlyingPriceMinRange = param.UnderlyingPriceMinRange;
            UnderlyingPriceMaxRange = param.UnderlyingPriceMaxRange;
            UnderlyingPriceStep = param.UnderlyingPriceStep;
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            // Only forwards to the base, but Validate and Save later cast the stored container to
            // QCControl.
            base.SetContainer(container);
        }
        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // A direct cast, so a container of another type throws InvalidCastException here; only
            // a null container reaches the else branch.
            var ec = (QCControl)this.Container;
            if (ec != null)
            {
                // Maximums must be strictly above minimums, so equal bounds such as 5 and 5 fail;
                // the checks run in order and stop at the first failure.
                if (this.VolMaxRange <= this.VolMinRange)
                {
                    ec.MessageBox.Show("Vol最大变动范围需要大于Vol最小变动范围", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
                if (this.UnderlyingPriceMaxRange <= this.UnderlyingPriceMinRange)
                {
                    ec.MessageBox.Show("标的价格最大变动范围需要大于标的价格最小变动范围", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
                if (this.VolStep <= 0)
                {
                    ec.MessageBox.Show("Vol变动步长必须大于0", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
                if (this.UnderlyingPriceStep <= 0)
                {
                    ec.MessageBox.Show("标的价格变动步长必须大于0", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }
            else
            {
                // No container is available, so the static WPF MessageBox is used instead.
                MessageBox.Show("父级窗口错误");
                return false;
            }

            return true;
        }
        /// <summary>
        /// 保存
        /// </summary>
        public override void Save()
        {
            // Unlike Validate, a null container throws NullReferenceException here; the folder
            // comes from the PositionStat account's ID.
            var account = (Container as QCControl).GetAccount(OptionGroupAccountType.PositionStat).AccountID;
            var path = Path.Combine((Container as QCControl).GetRootPath(account), "ORPressureTestPara.cfg");
            // CancelCommand is kept out of the file by its JsonIgnore attribute.
            JsonHelper.Save(this, path);
        }

        public ORPressureTestParaSetting()
        {
            // Defaults pass Validate: volatility -15 to 15 in steps of 5, price -3 to 3 percent in
            // steps of 1.
            VolMinRange = -15;
            VolMaxRange = 15;
            VolStep = 5;
            UnderlyingPriceMaxRange = 3;
            UnderlyingPriceMinRange = -3;
            UnderlyingPriceStep = 1;
        }

        void ExecCancel()
        {
            this.DialogResult = false;
        }
    }
}
