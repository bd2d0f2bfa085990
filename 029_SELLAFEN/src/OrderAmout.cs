/*
 * Share of the quantity to order: all, or one half, third, fourth or fifth.
 */
using System;
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OrderAmout
    {
        [Description("全部")]
        Total,
        [Description("1/2")]
        Half,
        [Description("1/3")]
        OneThrid,
        [Description("1/4")]
        OneFourth,
        [Description("1/5")]
        OneFifth
    }
}
