using System.Collections.Generic;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权价格及希腊字母的计算接口类
    /// 调用顺序1. SetPricingMode(model)，2. GetTheroeticalPrice(), 3. GetIV(), 4. UpateGreeks()
    ///                                                                             4. GetTimeValue(), 5. GetPNL()
    /// 示例：
    ///       Delta.SetPricingModel(PricingModel.BSM);
    //        double sigma = Delta.GetIV(p, 4.72, K, 0.0403, 0, t, type, 0.0001);
    //        Delta.UpdateGreeks(4.72, K, 0.0403, 0, 0.25, t, type);Delta.Delta;
    //        Delta.Gamma; Delta.Vega; Delta.Theta; Delta.Rho; Delta.Vanna; Delta.Vomma; 
    /// </summary>
    public interface IOptionCalc
    {
        /// <summary>
        /// Set the pricing model, whether use BSM or BAW
        /// </summary>
        /// <param name="model">The pricing model using for option pricing</param>
        void SetPricingModel(IOptionPricing model);

        /// <summary>
        /// get the calculate method state 
        /// return error when this state is not ok ,else return other value;
        /// </summary>
        ErrorType Error { get; }

        /// <summary>
        /// Delta sensitivity
        /// </summary>
        double Delta { get; }
        /// <summary>
        /// Gamma sensitivity
        /// </summary>
        double Gamma { get; }
        /// <summary>
        /// Vega sensitivity
        /// </summary>
        double Vega { get; }
        /// <summary>
        /// Theta sensitivity
        /// </summary>
        double Theta { get; }
        /// <summary>
        /// Rho sensitivity
        /// </summary>
        double Rho { get; }
        /// <summary>
        /// Vanna sensitivity
        /// </summary>
        double Vanna { get; }
        /// <summary>
        /// Vomma sensitivity
        /// </summary>
        double Vomma { get; }
        /// <summary>
        /// Psi sensitivity
        /// </summary>
        double Psi { get; }

        /// <summary>
        /// Get the inner theroetical value of option
        /// </summary>
        /// <param name="S">Spot price of the underlying assets</param>
        /// <param name="K">Strike price of option</param>
        /// <param name="type">Type of the option</param>
        /// <returns></returns>
        double GetInnerValue(double S, double K, OptionType type);

        /// <summary>
        /// Get theoretical price of option
        /// </summary>
        /// <param name="S">Spot price of the underlying assets</param>
        /// <param name="K">Strike price of option</param>
        /// <param name="r">Risk free rate</param>
        /// <param name="d">Divident Yield</param>
        /// <param name="sigma">Implied Volatilitys of the option</param>
        /// <param name="t">Time to maturity day</param>
        /// <param name="type">Type of the option</param>
        /// <param name="epsilon">The precision of the result, smaller is precise</param>
        /// <returns></returns>
        double GetTheroeticalPrice(double S, double K, double r, double d, double sigma, double t,
                                   OptionType type, double epsilon = 0.001);

        /// <summary>
        /// 更新期权希腊字母的值
        /// </summary>
        /// <param name="S">Spot price of the underlying assets</param>
        /// <param name="K">Strike price of option</param>
        /// <param name="r">Risk free rate</param>
        /// <param name="d">Divident Yield</param>
        /// <param name="sigma">Implied Volatilitys of the option</param>
        /// <param name="t">Time to maturity day</param>
        /// <param name="type">Type of the option</param>
        /// <returns>返回值要废弃，全部用属性方式获取希腊字母值：Delta，Gamma，Vega,Theta, Rho</returns>
        double UpdateGreeks(double S, double K, double r, double d, double sigma, double t, OptionType type);

        /// <summary>
        /// 隐含波动率
        /// </summary>
        /// <param name="optionPrice">The price of option contract</param>
        /// <param name="S">Spot price of the underlying assets</param>
        /// <param name="K">Strike price of option</param>
        /// <param name="r">Risk free rate</param>
        /// <param name="d">Divident Yield</param>
        /// <param name="t">Time to maturity day(trading days format)</param>
        /// <param name="type">Type of the option</param>
        /// <param name="epsilon">The precision of the result, smaller is precise</param>
        /// <returns></returns>
        double GetIV(double optionPrice, double S, double K, double r, double d, double t, OptionType type,
                     double epsilon);

        /// <summary>
        /// Get time value of the option
        /// </summary>
        /// <param name="optionPrice">The price of the option contract</param>
        /// <param name="S">Spot price of the underlying assets</param>
        /// <param name="K">Strike price of option</param>
        /// <param name="type">Type of the option</param>
        /// <returns></returns>
        double GetTimeValue(double optionPrice, double S, double K, OptionType type);

        /// <summary>
        /// Get The PNL of the option contract
        /// </summary>
        /// <param name="optionPrice">The price of the option contract</param>
        /// <param name="S">Spot price of the underlying assets</param>
        /// <param name="K">Strike price of option</param>
        /// <param name="type">Type of the option</param>
        /// <returns></returns>
        double GetPNL(double optionPrice, double S, double K, OptionType type);

        /// <summary>
        /// 获取其他所有波动率
        /// </summary>
        /// <param name="prices">所有IO价格</param>
        /// <param name="iv">隐含波动率</param>
        /// <returns></returns>
        List<double> GetOtherIVs(List<double> prices, double iv);
    }
}
