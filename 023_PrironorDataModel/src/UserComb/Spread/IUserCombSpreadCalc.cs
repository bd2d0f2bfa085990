/*
 * Declares one spread calculation over up to twelve doubles that returns a double.
 */
namespace Prironor.DataModel.UserComb.Spread
{
    public interface IUserCombSpreadCalc
    {
        /// <summary>
        /// Omitted arguments default to zero.
        /// </summary>
        double Calculate(double p1 = 0, double p2 = 0d, double p3 = 0d, double p4 = 0d, double p5 = 0d, double p6 = 0d, double p7 = 0d, double p8 = 0d, double p9 = 0d, double p10 = 0d, double p11 = 0d, double p12 = 0d);
    }
}
