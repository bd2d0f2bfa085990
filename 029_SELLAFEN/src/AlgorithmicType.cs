/*
 * Algorithm kinds without Description attributes, so only their names identify them.
 */
namespace SELLAFEN
{
    public enum AlgorithmicType
    {
        TWAP, VWAP, POV, IS, ICEBERG, ADAPTIVE_TWAP, ADAPTIVE_VWAP
    }
}
