/*
 * Internal interface: computes one double from a RspQryBusiness record.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 委托辅助计算
    /// </summary>
    interface IOrderHelper
    {
        double Calculate(RspQryBusiness business);
    }
}
