using System;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Language keys of the state enum labels (resolved through the string resources).
    /// </summary>
    public static class LanguageConstants
    {
        public const string STATE_TYPE_01 = "STATE_TYPE_01";
        public const string STATE_TYPE_02 = "STATE_TYPE_02";
        public const string STATE_TYPE_03 = "STATE_TYPE_03";
        public const string STATE_TYPE_05 = "STATE_TYPE_05";
        public const string STATE_TYPE_06 = "STATE_TYPE_06";
        public const string STATE_TYPE_07 = "STATE_TYPE_07";
    }

    /// <summary>
    /// Names the language key that labels an enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class IUVLanguageAttribute : Attribute
    {
        public IUVLanguageAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
