/*
 * Turns raw character or short string codes from bound data into localized display text for WPF
 * bindings, and turns one selection back into a code. Convert picks a private switch method by the
 * binding's ConverterParameter text. Each switch method fetches its text through
 * ResourceUtility.LoadString by resource key, and most return the input when the code is unknown.
 * Static helpers that work on their own sit alongside: a remaining-days calculator for a last
 * trading date, a reflection copier from public fields to same-named properties, and a check that
 * a status code only moves forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Prironor.Plugin.Exercise.Covert
{
    public class SoptConvert : IValueConverter
    {

        /// <summary>
        /// Members carry char literals, so each underlying int is the character code; for example
        /// 'C' is 67 and 'P' is 80.
        /// </summary>
        private enum OptionType
        {
            认购 = 'C',
            认沽 = 'P'
        }

        private enum EntrustStatu
        {
            // 未报
            // 已提交所有信息,等待提交到柜台
            未报 = '0',
            // 待报，未收到报单委托回报
            // 已提交，等待提交到交易所
            待报 = '1',
            // 已报
            // 已经提交,等待交易所处理
            已报 = '2',
            // 已报待撤
            已报待撤 = '3',
            // 部成待撤
            部成待撤 = '4',
            // 部撤
            部撤 = '5',
            // 已撤
            已撤 = '6',
            // 部成
            部成 = '7',
            // 已成
            已成 = '8',
            // 废单
            废单 = '9',

            已确认 = 'V'
        }

        private enum HoldType
        {
            // 权利方
            // 本方持有期权的多头
            权利方 = '0',
            // 义务方
            // 本方持有期权的空头（被别人持有权利）
            义务方 = '1',
            // 备兑开仓
            // 股本持有标的股票的空头(标准仓单持有标的股票的空头)
            备兑方 = '2'
        }

        private enum ExerciseType
        {
            // 放弃执行
            放弃 = '0',
            // 履行执行
            行权 = '1'
        }

        private Dictionary<string,string> dic =  new Dictionary<string, string>()
        {
            { "n/a", "--"},
            { "OPTION", "期权基础证券"}, 
            { "FUTURE", "期货基础证券"}, 
        };

        private Dictionary<string, string> ExchangeType = new Dictionary<string, string>()
        {
            { "B", "期权"},
            { "S", "行权"}, 
        };

        /// <summary>
        /// Read only by ConvertBack, which maps the text "1" to "B" and "0" to "S"; any other key
        /// is left as it is.
        /// </summary>
        private Dictionary<string, string> dic2 = new Dictionary<string, string>
        {
            { "1", "B" },
            { "0", "S" }
        };

        private Dictionary<char, string> acctAndPosDic = new Dictionary<char, string>
        {
            { '1', "个人" },
            { '2', "机构" }
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or parameter returns the input unchanged, as does parameter text that
            // matches no case. Every case except 买卖类别 unboxes value as a char, so those bindings
            // must supply a boxed char; a string throws InvalidCastException.
            if (parameter == null || value == null)
            {
                return value;
            }

            string p = parameter.ToString();
			switch( p )
			{
			case "买卖类别":
				return BsSwitch(value);
			case "交易方":
				return HoldTypeSwitch(value);
			case "队列类别":
				return QueueTypeSwitch(value);
			case "队列状态":
				return QueueStateSwitch(value);
			case "期权权利方单位编码":
				return OptionTypeSwitch(value);
			case "还款标志":
				return RepayFlagSwitch(value);
			case "合约状态":
				return ContractStatusSwitch(value);
			case "客户类别":
				return CustTypeSwitch(value);
			case "期权下单类型":
				return ExerciseTypeSwitch(value);
			}

			return value;
        }

		private object ExerciseTypeSwitch( object a )
		{
			char ar = (char)a;
			switch (ar)
			{
			case '0':
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16436");

			case '1':
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16437");

			// Unlike the other switches, an unknown code still yields a resource string, the
			// ExerciseType_Other entry, instead of the input.
			default:
				return Prironor.Common.Utilities.ResourceUtility.LoadString("ExerciseType_Other");
			}
		}

        private object OptionTypeSwitch(object a)
        {
            char value = (char)a;
            switch (value)
            {
                case 'C':
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("CCustom_True");

                case 'P':
                    return Prironor.Common.Utilities.ResourceUtility.LoadString("CCustom_False");
            }
            return a;
        }

        private object QueueTypeSwitch(object a)
        {
			switch( (char)a)
			{
        		case '0':
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16483"); //全部

                case '1':
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16481"); //补充交收金额

                case '2':
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16487"); //补充交付证券

			}

            return a;
		}

        private object QueueStateSwitch(object a)
        {
			switch ((char)a)
			{
			    case '0' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16518");  //未报

			    case '1' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16430"); //已报

			    case '2' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16590"); //已报待撤

			    case '3' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16550"); //已撤

			    case '4' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16503"); //确认待定

			    case '5' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16559"); //成交

			    case '6' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16568"); //已撤除

			    case '7' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16472"); //待结算

			    case '8' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16530"); //已成交

			    case '9' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16527"); //已失效

				case 'V' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16566");  //已申报
			}
			return a;
		}

        private object HoldTypeSwitch(object a)
        {
			switch ((char)a)
			{
			    case '0' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16417");
			    case '1' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("S1093");
			}
			return a;
        }

        private object ContractStatusSwitch(object a)
        {
			switch ((char)a)
			{
                case '1' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16409");//有效

                case '2' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16531"); //已失效or已全部行权
			}
			//1：有效 ，2：已失效
			return a;
        }

        private object RepayFlagSwitch(object a)
        {
			switch ((char)a)
			{
			case '0':
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16594"); //期权已结算

			case '1':
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16602"); //行权指派通知单已成交

            case '2':
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16434"); //标的出库单未成交

            case '3':
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16497"); //结算完成
			case '4' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16580"); //未托管占用
			}
			// 0：期权已结算 1：行权指派通知单已成交
			// 2：标的出库单未成交 3：已结算 4：未托管占用
			return a;
        }

        private object BsSwitch(object a)
        {
			// Convert.ToString accepts char and string alike, so 'B' and "B" take the same path;
			// each CompareTo is a culture-sensitive comparison where 0 means equal.
			string ar = System.Convert.ToString(a);			//方便switch
			// This compares against the single-character text "N".
			if (ar.CompareTo("N") == 0)  //委托类型
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16477");	//市价单转限价
			}
			if (ar.CompareTo("O") == 0)
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16479");  //无条件市价单
			}
			if (ar.CompareTo("R") == 0)
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16493"); //无条件止损订单
			}
			if (ar.CompareTo("P") == 0)
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16457"); //限价单
			}
			// 买卖方向，买卖双方报盘方向
			if (ar.CompareTo("1") == 0 || ar.CompareTo("B") == 0)
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16472"); 
			}
			if (ar.CompareTo("2") == 0 || ar.CompareTo("S") == 0)
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("U16473"); 
			}
			// An unmatched code returns the original object, not its string form.
			return a;
        }

        private object CustTypeSwitch(object a)
        {
			switch ((char)a)
			{
			    case '1' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16582");  //已开通

			    case '2' :
					return Prironor.Common.Utilities.ResourceUtility.LoadString("U16596");  //已关销
			}
			return a;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null || value == null)
            {
                return value;
            }

            string p = parameter.ToString();
            string v = value.ToString();

            // Only the 标的类型 parameter converts back: "1" becomes "B" and "0" becomes "S", and
            // anything else, including "B" itself, is returned as passed. Convert has no case for
            // this parameter, so the forward direction shows the raw value.
            if (p == "标的类型" && dic2.ContainsKey(v))
            {
                return dic2[v];
            }

            return value;
        }

        /// <summary>
        /// 计算最后交易日（行权日）剩余天数
        /// </summary>
        /// <param name="date">最后交易日（行权日）</param>
        /// <returns>string</returns>
        public static string GetSubDays(string date)
        {
            try
            {
                //格式化时间，去掉末尾.000
                //为了和后续的时间相减，将时分秒添加上去
                DateTime endTime = DateTime.ParseExact(date, "yyyy'.'M'.'d HH':'mm':'ss.fff", System.Globalization.CultureInfo.CurrentCulture);
                //执行时间+1天，将最后交易日当天也包括进去
                endTime = endTime.AddDays(1);
                // Subtracting the current local time gives fractional days, which go negative once
                // the adjusted end has passed. For example, an end plus one day lying 36 hours
                // ahead gives TotalDays 1.5.
                TimeSpan ts = endTime.Subtract(DateTime.Now);
                double a = ts.TotalDays;

                // "f" uses fixed-point with the current culture's default decimal digits, so 1.5
                // becomes "1.50" where that default is two.
                return a.ToString("f");
            }
            catch 
            {
                // Any failure, including a null or malformed date, returns the no-limit resource
                // text instead of throwing.
                return Prironor.Common.Utilities.ResourceUtility.LoadString("I_NoLimit"); //无限制
            }
        }

        /// <summary>
        /// 复制属性值，将相同属性名的值赋给目标对象
        /// </summary>
        /// <typeparam name="TTarget">目标对象类型</typeparam>
        /// <typeparam name="TSource">源对象类型</typeparam>
        /// <param name="target">目标对象</param>
        /// <param name="source">源对象</param>
        public static void SproTfieCpy<TTarget, TSource>(TTarget target, TSource source)
        {
            //获取需要复制值的属性集合
            foreach (System.Reflection.PropertyInfo prop in target.GetType().GetProperties())
            {
                //获取来源值对应属性的字段，比较属性名和类型是否相同，将值赋到目标对象属性上
                System.Reflection.FieldInfo field = source.GetType().GetField(prop.Name);
                // Public fields are looked up on the source's runtime type, and types must match
                // exactly, so an int field is not copied into a long property. Properties with no
                // same-named field keep their values. A matching property without a setter makes
                // SetValue throw, and a null target or source throws on GetType.
                if (field != null && field.FieldType == prop.PropertyType)
                {
                    prop.SetValue(target, field.GetValue(source), null);
                }
            }
        }

        /// <summary>
        /// 比较行权指示状态的函数，只能往后走，不能往前走
        /// </summary>
        /// <param name="ostatus"></param>
        /// <param name="nstatu"></param>
        /// <returns></returns>
        public static bool isNewStatu(string ostatus, char nstatu)
        {
            //原状态为空，肯定是往前走
            if (ostatus == null || ostatus == "")
            {
                return true;
            }
            //找首字母，rtnMessage可能包含多个
            char old = ostatus.First();
            switch(old)
            {
                // A first character of 5, 6, 8, 9 or V is treated as final and rejects any new
                // status.
                case '5':
                case '6':
                case '8':
                case '9':
                case 'V':
                    return false;
                default:
                    // Otherwise progress means a strictly greater char code: old '2' with new '3'
                    // gives true, and new '2' gives false. Since 'V' (86) sorts above every digit,
                    // moving to 'V' from a non-final state counts as progress.
                    if (nstatu > old)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
    }

}
