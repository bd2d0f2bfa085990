/*
 * A plain code-and-name pair with no base class, so its properties bypass the GetValue/SetValue
 * routing.
 */
namespace StrategicPortfolioManagement
{
    public class OptionCategoryModel
    {
        /// <summary>
        /// 期权类别代码
        /// </summary>
        public string CategoryCode
        {
            get;
            set;
        }

        /// <summary>
        /// 期权类别名称
        /// </summary>
        public string CategoryName
        {
            get;
            set;
        }
    }
}
