using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// The user configuration read by Utility.GetConfig from Config\SELLAFENConfig.json.
    /// </summary>
    public class SELLAFENConfig
    {
        public SELLAFENDictionaryConfig Dictionary { get; set; }
    }

    /// <summary>
    /// Code-to-name lists the dictionary converters show, per counter (HS, CTP) and field.
    /// </summary>
    public class SELLAFENDictionaryConfig
    {
        public List<DictionaryItem> HSEntrustBsDicts { get; set; }
        public List<DictionaryItem> HSOCDirectionDicts { get; set; }
        public List<DictionaryItem> HSEntrustStatusDicts { get; set; }
        public List<DictionaryItem> CTPEntrustBsDicts { get; set; }
        public List<DictionaryItem> CTPOCDirectionDicts { get; set; }
        public List<DictionaryItem> CTPEntrustStatusDicts { get; set; }
        public List<DictionaryItem> CTPHoldDirectionDicts { get; set; }
    }

    /// <summary>One dictionary entry: the code (Value) and its display name.</summary>
    public class DictionaryItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Paths of the module's files.</summary>
    public static class Consts
    {
        public const string UserConfig = SELLAFENConstant.PATH_SELLAFEN_CONFIG;
    }
}
