using System.Runtime.InteropServices;

namespace T2Interface
{
    public class BsModel
    {
        /// <summary>
        /// 设置精度
        /// </summary>
        /// <param name="dDecimalAccuracy"></param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double SetDecimalAccuracy(double dDecimalAccuracy);

        /// <summary>
        /// 计算欧式看涨期权Delta值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);
        
        /// <summary>
        /// 计算欧式看跌期权Delta值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看涨期权Gamma值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);
        
        /// <summary>
        /// 计算欧式看跌期权Gamma值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);
 
        /// <summary>
        /// 计算欧式看涨期权Theta值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看跌期权Theta值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看涨期权Vega值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看跌期权Vega值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看涨期权Rho值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看跌期权Rho值
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看涨期权理论价格
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        /// <summary>
        /// 计算欧式看跌期权理论价格
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dVolatility">波动率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);
       
        /// <summary>
        /// 计算欧式看涨期权隐含波动率
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dOptionPrice">期权价格</param>
        /// <param name="dFloatTop">当前波指</param>
        /// <param name="dFloatFloor">最小波指</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, 
                                            double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend);

        /// <summary>
        /// 计算欧式看跌期权隐含波动率
        /// </summary>
        /// <param name="dCurrentPrice">标的价格</param>
        /// <param name="dStrikePrice">执行价格</param>
        /// <param name="dRiskFreeRate">无风险利率</param>
        /// <param name="dExpirationTime">年份</param>
        /// <param name="dOptionPrice">期权价格</param>
        /// <param name="dFloatTop">当前波指</param>
        /// <param name="dFloatFloor">最小波指</param>
        /// <param name="dDividend">股息率</param>
        /// <returns></returns>
        [DllImport(@"../Libs/CalcBsModel.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate,
                                            double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend);

    }
}
