/*
 * Typed accessors over ServerConfig string parameters: each reads one key through GetParams and
 * turns it into a char, int, bool or enum, with a default when the value is blank or unparsable.
 */
using System.Linq;

namespace Prironor.DataModel.Common
{
    public static class ServerConfigEx
    {
        //获取委托类型
        public static char GetEntrustType(this ServerConfig cfg)
        {
            // A missing or blank EntrustType falls back to '7'; otherwise only the first character
            // counts, so "12" yields '1'.
            var s = cfg.GetParams("EntrustType");
            if (string.IsNullOrWhiteSpace(s))
                return '7';
            return s.FirstOrDefault();
        }

        public static char GetCharParam(this ServerConfig cfg, string key)
        {
            // Blank yields char 0, so enums cast from it get the value 0.
            var s = cfg.GetParams(key);
            if (string.IsNullOrWhiteSpace(s))
                return (char)0;
            return s.FirstOrDefault();
        }

        public static SystemType GetSystemType(this ServerConfig cfg)
        {
            return (SystemType)cfg.GetCharParam("SystemType");
        }
        public static UserCalcMode GetCalcMode(this ServerConfig cfg)
        {
            return (UserCalcMode)cfg.GetCharParam("CalcMode");
        }
        public static bool GetTradeCalc(this ServerConfig cfg)
        {
            // Exact, case-sensitive match: "true" gives false here, unlike in GetTellerMode.
            if (cfg.GetParams("TradeCalc") == "True")
                return true;
            return false;
        }

        public static bool GetTellerMode(this ServerConfig cfg)
        {
            // Case-insensitive, so "TRUE" and "true" both give true.
            if (string.Compare(cfg.GetParams("TellerMode"), "True", true)==0)
                return true;
            return false;
        }

        public static BusiType GetBusinType(this ServerConfig cfg)
        {
            return cfg.GetSystemType().SystemType2BusiType();
        }

        public static SysAction GetSysAction(this ServerConfig cfg)
        {
            return (SysAction)cfg.GetIntParam("SysAction");
        }

        /// <summary>
        /// TryParse leaves 0 for a null, empty or non-numeric value, so "abc" yields 0.
        /// </summary>
        public static int GetIntParam(this ServerConfig cfg, string key)
        {
            var s = cfg.GetParams(key);
            int val = 0;
            int.TryParse(s, out val);
            return val;
        }

        public static ApiType GetApiType(this ServerConfig cfg)
        {
            return (ApiType)cfg.GetCharParam("ApiType");
        }

        public static RegisterType GetRegisterType(this ServerConfig cfg)
        {
            return (RegisterType)cfg.GetCharParam("RegisterType");
        }
    }
}
