/*
 * Pairs a key of any type T with a settable string Name.
 */
namespace Prironor.DataModel.Common
{
    public class CommInfo<T>
    {
        public T Key { get; set; }
        public string Name { get; set; }
    }
}
