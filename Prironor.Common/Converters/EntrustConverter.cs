using System;
using System.Globalization;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;

namespace Prironor.Common.Converters
{
    /// <summary>
    /// Order field codes (buy/sell, open/close, hedge flag, order status …) to the texts shown in
    /// the screens and logs, and back. The texts come from the string table, key "Entrust_" +
    /// field + "_" + code. An instance converts like a value converter, the parameter picking
    /// the field: "ET" exchange name, "ES" order status, "CC" hedge flag.
    /// </summary>
    public class EntrustConverter
    {
        private static readonly char[] BsCodes = { '1', '2' };
        private static readonly char[] KpCodes = { '1', '2', '3', '4', '5', '6', 'A', 'B', 'C', 'D' };
        private static readonly char[] HedgeCodes = { '0', '1', '2', '4' };
        private static readonly char[] WeaveCodes = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

        private static string Text(string field, char code)
        {
            string text = ResourceUtility.LoadString("Entrust_" + field + "_" + code);
            return string.IsNullOrEmpty(text) ? code.ToString() : text;
        }

        private static char Code(string field, char[] codes, string name)
        {
            foreach (char c in codes)
            {
                if (Text(field, c) == name)
                    return c;
            }
            return string.IsNullOrEmpty(name) ? '\0' : name[0];
        }

        /// <summary>买卖方向: '1' 买入, '2' 卖出.</summary>
        public static string GetBs(char bs) { return Text("Bs", bs); }
        public static string GetStrBS(char bs) { return GetBs(bs); }
        /// <summary>合约方向 (指令腿): '1' 买, '2' 卖.</summary>
        public static string GeDirection(char direction) { return Text("Direction", direction); }
        public static char GetBsbyName(string name) { return Code("Bs", BsCodes, name); }

        /// <summary>开平标志: '1' 开仓, '2' 平仓, '4' 平今, 'A'–'D' 自动开平 ….</summary>
        public static string GetKp(char kp) { return kp == '\0' ? string.Empty : Text("Kp", kp); }
        public static char GetKpFromName(string name) { return Code("Kp", KpCodes, name); }

        /// <summary>投机套保标志: '0' 投机, '1' 套保, '2' 套利, '4' 备兑.</summary>
        public static string GetHedge(char hedge) { return Text("Hedge", hedge); }
        public static string GetSpecFlagStr(char hedge) { return GetHedge(hedge); }
        public static string ConstDefineGetSpecFlagStr(char hedge) { return GetHedge(hedge); }
        public static char GetHedgybyName(string name) { return Code("Hedge", HedgeCodes, name); }

        /// <summary>委托状态 (Prironor.DataModel.Common.EntrustStatus codes).</summary>
        public static string GetStatus(char status) { return Text("Status", status); }

        /// <summary>行权方式: '1' 行权, '0' 放弃.</summary>
        public static string GetExerciseType(char type) { return Text("Exercise", type); }

        public static string GetYesOrNo(char flag) { return Text("YesNo", flag); }

        /// <summary>组合类型 (weave type).</summary>
        public static string GetWeaveType(char weave) { return Text("Weave", weave); }
        public static char GetWeavebyName(string name) { return Code("Weave", WeaveCodes, name); }

        /// <summary>行权交易所: '0' 上交所, '1' 深交所 (the local exchange types stock-option positions carry).</summary>
        public static string GetExcType(char exchange)
        {
            switch (exchange)
            {
                case '0': return "10";
                case '1': return "20";
                default: return exchange.ToString();
            }
        }

        /// <summary>币种: '0' 人民币, '1' 美元, '2' 港币.</summary>
        public static string GetMoneyType(string moneyType)
        {
            if (string.IsNullOrEmpty(moneyType))
                return moneyType;
            return Text("Money", moneyType[0]);
        }

        /// <summary>The text of a code, the parameter naming its field ("ET", "ES", "CC"); other parameters give the value back.</summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            char code = value is char c ? c : (value.ToString().Length > 0 ? value.ToString()[0] : '\0');
            switch (parameter as string)
            {
                case "ET": return value.ToString().GetExchangeTypeAbbrName();
                case "ES": return GetStatus(code);
                case "CC": return GetHedge(code);
                default: return value;
            }
        }
    }
}
