/*
 * Holds one string describing a connection state, set and read through a property.
 */
namespace Prironor.DataModel.Hq
{
    public class H5Linked
    {
        /// <summary>
        /// 连接状态
        /// </summary>
        public string state { get; set; }
    }
}
