/*
 * Key-value server settings. The named properties read and write entries of Params under their own
 * names, and the getters turn blank keys and missing values into defaults.
 */
namespace Prironor.Api.Ufx.T2Conn
{
    using System.Collections.Generic;
    using System.Linq;

    public class UfxServerConfig
    {
        public string ServerKey { set { AddParams("ServerKey", value); } get { return GetParams("ServerKey"); } }
        public string Name { set { AddParams("Name", value); } get { return GetParams("Name"); } }
        public string IP { set { AddParams("IP", value); } get { return GetParams("IP"); } }
        public string LicenseFile { set { AddParams("LicenseFile", value); } get { return GetParams("LicenseFile"); } }

        public Dictionary<string, string> Params { private set; get; }

        public UfxServerConfig()
        {
            Params = new Dictionary<string, string>();
        }


        public void AddParams(string key,string value)
        {
            // Blank or whitespace keys are dropped without error.
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }
            Params[key] = value;//存在就刷新 不存在就add;
        }

        public string GetParams(string key)
        {
            string val = string.Empty;
            if (string.IsNullOrWhiteSpace(key))
            {
                return val;
            }
            // For an absent key TryGetValue sets val to null, so the empty-string default holds
            // only for blank keys: GetParams("X") on a config without X returns null.
            Params.TryGetValue(key, out val);
            return val;
        }
        public char GetCharParam(string key)
        {
            char val = '\0';
            if (string.IsNullOrWhiteSpace(key))
            {
                return val;
            }
            string strVal = string.Empty;
            // Returns the first character of a non-empty value, so "Yes" gives 'Y'; a missing,
            // null or empty value gives '\0'.
            if (Params.TryGetValue(key, out strVal) && !string.IsNullOrEmpty(strVal))
            {
                val = strVal.First();
            }
            
            return val;
        }
    }
}
