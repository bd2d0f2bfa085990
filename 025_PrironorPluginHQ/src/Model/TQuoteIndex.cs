namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// 压缩数据索引值
    /// </summary>
    public enum TQuoteIndex
    {
        //行情
        INDEX_QUOTE = 1,

        //指数
        INDEX_INDEX = 2,

        //风控
        INDEX_RISK = 3,
        
        //交易所基本资料
        INDEX_INFO = 4,	

        //>5为自定义
        INDEX_CUSTOM = 5	
    }
}
