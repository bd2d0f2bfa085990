/*
 * KLinePeriod values count minutes up to 60; Day is 10000 and Week, Month, Year follow as 10001 to
 * 10003.
 */
namespace Prironor.DataModel.KLines
{
    public enum KLineDirection
    {
        Forward = 1,
        Backward
    }

    public enum KLineMode
    {
        KLine = 0,
        ForwardKLine,
        BackKine
    }

    public enum KLinePeriod
    {
        Minute1 = 1,
        Minute5 = 5,
        Minute15 = 15,
        Minute30 = 30,
        Minute60 = 60,
        Day = 10000,
        Week = Day + 1,
        Month = Week + 1,
        Year = Month + 1
    }
}
