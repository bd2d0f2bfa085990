/*
 * Declares no members, so instances carry no data beyond their type.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspSubmitUserSystemInfoField
    {
    }
}
