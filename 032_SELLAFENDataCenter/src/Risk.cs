/*
 * Declares an empty Risk type with no members or behavior.
 */
namespace SELLAFEN.DataCenter
{
    public class Risk
    {
    }
}
