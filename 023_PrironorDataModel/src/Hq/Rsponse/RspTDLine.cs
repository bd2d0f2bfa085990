/*
 * Declares RspTDLine, a response class that has no members.
 */
namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspTDLine
    {
    }
}
