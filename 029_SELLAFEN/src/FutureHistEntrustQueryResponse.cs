/*
 * Declares a response type that adds no members to Response.
 */
namespace SELLAFEN
{
    public class FutureHistEntrustQueryResponse : Response
    {
    }
}
