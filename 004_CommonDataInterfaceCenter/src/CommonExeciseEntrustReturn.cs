namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Same shape as CommonEntrustReturn; ErroInfo and T2ErroInfo start as empty strings, not null,
    /// while EntrustNo stays null until set.
    /// </summary>
    public class CommonExeciseEntrustReturn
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
        /// 错误信息
        /// </summary>
        public string T2ErroInfo = "";
    }
}
