/*
 * Stored as character codes, so (char)ApiType.ApiIns gives '1'.
 */
namespace Prironor.DataModel.Common
{
    public enum ApiType
    {
        /// <summary>
        /// '0'
        /// </summary>
        ApiCommon = 48,
        /// <summary>
        /// ‘1’
        /// </summary>
        ApiIns = 49,
    }
}
