// Two labels of this part come from a hidden (obfuscated) string table whose contents are not in the
// source. That table is left unreadable here: an entry gives back only its number, never a text.
namespace ResourceLookup
{
    internal static class ResourceStrings
    {
        /// <summary>"#" and the entry number of a hidden string.</summary>
        public static string GetString(int id)
        {
            return "#" + id;
        }
    }
}
