// The first commit's hidden string table (obfuscated lookup by number) is left unreadable: nothing in the tree
// holds its text, and it is not decoded. A lookup yields only the entry's number.
namespace iM5HaLOl8cVJjamr6H
{
    internal static class kvpP6fBLEXckwTOqQl
    {
        internal static string nfy0nlCrqh(int id)
        {
            return "#" + id;
        }
    }
}
