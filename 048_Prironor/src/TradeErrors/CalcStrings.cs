// The first commit's hidden string table behind these calls is held by no file and is left unreadable:
// nothing is decoded here; each entry yields only its number, so the calls compile.
namespace TradeErrors
{
    static class CalcStrings
    {
        public static string GetDefaultChars(int id) => "#" + id;
    }
}
