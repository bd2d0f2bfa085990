/*
 * Declares an internal Filters class that has only an empty constructor.
 */
namespace Prironor.Plugin.Trade.Model
{
    class Filters
    {
        public Filters()
        {

        }
    }
}
