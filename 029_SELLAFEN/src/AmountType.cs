/*
 * Amount source with one member, Algorithm, labelled as algorithm quantity.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum AmountType
    {
        [Description("算法数量")]
        Algorithm
    }
}
