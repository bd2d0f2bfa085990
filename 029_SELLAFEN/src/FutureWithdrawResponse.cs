namespace SELLAFEN
{
    /// <summary>
    /// 期货查询撤单响应
    /// </summary>
    public class FutureWithdrawResponse:Response
    {
    }
}
