/*
 * Wraps a native calculation API whose instance the constructor obtains from
 * Module1.CreateExpCalcApi.
 */
namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 期权计算Api类
    /// </summary>
    public partial class CCLRExpCalcApi
    {
        //Api数据区
        unsafe Utilities.NativeCalcApi* m_srcExpCalcApi;
        //创建Api时传入的回调指针
        unsafe Utilities.NativeCalcCallbacks* m_expCalcCallBackPtr;
        
        //构造函数
        public unsafe CCLRExpCalcApi()
        {
            m_srcExpCalcApi = null;
            // The callback pointer is not assigned anywhere in this constructor, so it stays null.
            m_expCalcCallBackPtr = null;
            //创建相应的API实例
            m_srcExpCalcApi = Module1.CreateExpCalcApi();
        }
    }
}
