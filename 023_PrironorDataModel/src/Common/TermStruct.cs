/*
 * View-model row for one contract term, with name, value and field stored through the base class's
 * GetValue/SetValue by property expression. The value starts as "-", so an unfilled term shows a
 * dash.
 */
namespace Prironor.DataModel.Common
{
    public class TermStruct : HSUCF.WPF.Core.ViewModelBase
    {
        public TermStruct()
        {
            TermValue = "-";

        }
        /// <summary>
        /// 合同名称
        /// </summary>
        public string TermName { get { return GetValue(() => TermName); } set { SetValue(() => TermName, value); } }
        /// <summary>
        /// 合同值
        /// </summary>
        public string TermValue { get { return GetValue(() => TermValue); } set { SetValue(() => TermValue, value); } }
        /// <summary>
        /// 合同的字段
        /// </summary>
        public string Field { get { return GetValue(() => Field); } set { SetValue(() => Field, value); } }
    }
}
