namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// 普通委托返回对象
    /// </summary>
    public class CommonEntrustReturn
    {
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErroNo;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErroInfo = "";

        /// <summary>
        /// 委托号
        /// </summary>
        public string EntrustNo;

        /// <summary>
        /// T2错误信息
        /// </summary>
        public string T2ErroInfo = "";
    }
}
