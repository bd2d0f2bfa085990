// Some texts of this part come from a hidden (obfuscated) string table whose contents are not in the
// source. That table is left unreadable here: an entry gives back only its number, never a text.
namespace StringTable
{
    internal static class StringTable
    {
        /// <summary>"#" and the entry number of a hidden string.</summary>
        public static string Decode(int id)
        {
            return "#" + id;
        }
    }
}
