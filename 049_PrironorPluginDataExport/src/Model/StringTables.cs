// The column names and property-change names of this part come from hidden (obfuscated) string tables whose
// contents are not in the source. Those tables are left unreadable here: an entry gives back only its key, never a text.
namespace StringTables
{
    internal static class StringLookup
    {
        /// <summary>"#" and the entry number of a hidden string.</summary>
        public static string AaxsDRQ94G(int id)
        {
            return "#" + id;
        }
    }
}

namespace Prironor.Plugin.DataExport
{
    internal static class StringProcessor
    {
        /// <summary>"#" and the encoded key of a hidden string.</summary>
        public static string to(string key)
        {
            return "#" + key;
        }
    }
}
