/*
 * Holds one call and put option pair and the contract attributes they share (underlying, exercise
 * price, expiry month and date, total amount, multiplier, covered type) as properties for display.
 * Every property except LevelMonth reads and writes through the base class GetValue and SetValue,
 * keyed by a lambda naming the property itself. LevelMonth bypasses that store and uses a private
 * field directly.
 */
namespace SELLAFEN.OptionCompositeBuildMonitor
{
    /// <summary>
    /// 维护期权Tcode 视图模型
    /// </summary>
    public class OTOptionTCodeViewModel : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// Gives the call and put sides separate code objects, so the two never share one instance
        /// and neither is null after construction; CovType starts at 0 and is set through its
        /// setter.
        /// </summary>
        public OTOptionTCodeViewModel()
        {
            COptionCode = new OTOptionCodeViewModel();
            POptionCode = new OTOptionCodeViewModel();

            CovType = 0;
        }
        #region 显示期权组构建结果属性

        /// <summary>
        /// LevelMonth keeps its value only here, because its getter and setter never call GetValue
        /// or SetValue.
        /// </summary>
        private int levelMonth;
        /// <summary>
        /// 认购期权代码
        /// </summary>
        public OTOptionCodeViewModel COptionCode { get { return GetValue(() => COptionCode); } set { SetValue(() => COptionCode, value); } }
        /// <summary>
        /// 认沽期权代码
        /// </summary>
        public OTOptionCodeViewModel POptionCode { get { return GetValue(() => POptionCode); } set { SetValue(() => POptionCode, value); } }
        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string Underlying { get { return GetValue(() => Underlying); } set { SetValue(() => Underlying, value); } }
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get { return GetValue(() => ExercisePrice); } set { SetValue(() => ExercisePrice, value); } }
        /// <summary>
        /// 到期月份
        /// </summary>
        public int ExpireMonth { get { return GetValue(() => ExpireMonth); } set { SetValue(() => ExpireMonth, value); } }
        /// <summary>
        /// 到期日
        /// </summary>
        public int ExpireDate { get { return GetValue(() => ExpireDate); } set { SetValue(() => ExpireDate, value); } }
        /// <summary>
        /// 总金额
        /// </summary>
        public double TotalAmount { get { return GetValue(() => TotalAmount); } set { SetValue(() => TotalAmount, value); } }
        /// <summary>
        /// 乘数
        /// </summary>
        public int Multiplier { get { return GetValue(() => Multiplier); } set { SetValue(() => Multiplier, value); } }
        /// <summary>
        /// 备兑类型
        /// </summary>
        public int CovType { get { return GetValue(() => CovType); } set { SetValue(() => CovType, value); } }
        /// <summary>
        /// 备兑类型月份最小值
        /// </summary>
        public int LevelMonth { get { return levelMonth; } set { levelMonth = value; } }
        #endregion
    }
}
