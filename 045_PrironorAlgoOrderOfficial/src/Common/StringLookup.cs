// Some texts of this part come from a hidden (obfuscated) string table whose contents are not in the
// source. That table is left unreadable here: an entry gives back only its number, never a text.
namespace StringLookup
{
    internal static class Lookup
    {
        /// <summary>"#" and the entry number of a hidden string.</summary>
        public static string IOKtIE0FRg(int id)
        {
            return "#" + id;
        }

        /// <summary>"#" and the entry number of a hidden string.</summary>
        public static string Get(int id)
        {
            return "#" + id;
        }
    }
}
