namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 交易命令基类
    /// </summary>
    public class TradeCmdBase : StrategyBase
    {
    }
}
