namespace Prironor.DataModel.Common
{
    /// <summary>
    /// MTOrderRef is 0 and is the default source when unset.
    /// </summary>
    public enum OrderRefSource
    {
        MTOrderRef = 0, //MT接口定义的OrderRef
        CmdOrderRef = 1, //客户端代发的OrderRef
        AdptOrderRef = 2, //接口适配封装后的OrderRef
    }
}
