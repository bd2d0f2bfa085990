/*
 * Pairs a one-character money type code with its name.
 */
namespace Prironor.DataModel.Common
{
    public class MoneyType
    {
        public char TypeNo { get; set; }

        public string TypeName { get; set; }
    }
}
