/*
 * Holds one stop-loss order's data as a bindable view model; each property's value is read and
 * written through ViewModelBase's GetValue and SetValue, keyed by a lambda naming that property.
 */
#region

using System.Windows.Controls;
using HSUCF.WPF.Core;

#endregion

public class StopItem : ViewModelBase
{
    //条件单类型
    public char iType
    {
        // The getter and setter must name the same property in their lambdas, or they would read
        // and write different entries.
        get { return GetValue(() => iType); }
        set { SetValue(() => iType, value); }
    }
    //委托序号
    public int EntrustNo
    {
        get { return GetValue(() => EntrustNo); }
        set { SetValue(() => EntrustNo, value); }
    }
    //委托代码
    public string EntrustCode
    {
        get { return GetValue(() => EntrustCode); }
        set { SetValue(() => EntrustCode, value); }
    }

    public char EntrustBS
    {
        get { return GetValue(() => EntrustBS); }
        set { SetValue(() => EntrustBS, value); }
    }

    //止损价差(预警状态下的止损差价)
    public int LosePrice
    {
        get { return GetValue(() => LosePrice); }
        set { SetValue(() => LosePrice, value); }
    }

    //最小变价幅度
    public int GetPrice
    {
        // Integer counterpart of the double PriceStep; both are described as the minimum price
        // move.
        get { return GetValue(() => GetPrice); }
        set { SetValue(() => GetPrice, value); }
    }

    //止损浮动价差(预警时下单价进价浮动点数*1000000)
    public int FloatPrice
    {
        get { return GetValue(() => FloatPrice); }
        set { SetValue(() => FloatPrice, value); }
    }

    //最小变动价位
    public double PriceStep
    {
        get { return GetValue(() => PriceStep); }
        set { SetValue(() => PriceStep, value); }
    }

    //涨停价
    public double UpLimitPrice
    {
        // ConditionItem keeps its limit prices as strings, so copying them here needs a conversion
        // to double.
        get { return GetValue(() => UpLimitPrice); }
        set { SetValue(() => UpLimitPrice, value); }
    }

    //跌停价
    public double DownLimitPrice
    {
        get { return GetValue(() => DownLimitPrice); }
        set { SetValue(() => DownLimitPrice, value); }
    }
}
