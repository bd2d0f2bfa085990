/*
 * Declares an empty class with no fields or methods.
 */
namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombClassificationCombDetail
    {

    }
    
}
