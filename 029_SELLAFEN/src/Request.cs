namespace SELLAFEN
{
    /// <summary>
    /// 请求自定义数据类型：Request类声明
    /// </summary>
    public class Request
    {
    }
}
