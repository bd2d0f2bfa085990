// The first commit reads some log texts from a hidden (obfuscated) string table whose contents are not in the
// source. That table is left unreadable here: an entry gives back only its number, never a text.
namespace StringLookup
{
    internal static class StringTable
    {
        /// <summary>"#" and the entry number of a hidden string.</summary>
        public static string sXfyPdI0cJ(int id)
        {
            return "#" + id;
        }
    }
}
