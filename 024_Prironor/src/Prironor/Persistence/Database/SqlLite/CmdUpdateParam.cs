/*
 * Pairs an UpdateType with an untyped argument for an update.
 */
namespace Prironor.Persistence.Database.SqlLite
{
    public class CmdUpdateParam
    {
       public UpdateType UpdateType;

       public object Param;
    }
}
