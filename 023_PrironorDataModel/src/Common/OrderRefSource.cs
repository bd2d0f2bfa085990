namespace Prironor.DataModel.Common
{
    /// <summary>
    /// MTOrderRef is 0 and is the default source when unset.
    /// </summary>
    public enum OrderRefSource
    {
        MTOrderRef = 0, //MT接口定义的OrderRef
        CmdOrderRef = 1, //客户端代发的OrderRef
        AdptOrderRef = 2, //接口适配封装后的OrderRef,
        // Names other callers use; a name that means an existing value shares it.
        Api = 3,
        Condition = 4,
        eFromTrigger = 5,
        InternalApi = 6,
        Normal = 7,
        Order = 8,
        SelfConstruction = 9,
    }
}
