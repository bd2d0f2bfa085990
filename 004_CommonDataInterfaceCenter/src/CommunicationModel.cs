namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Holds a path and a class name in the same pairing as the url and class name config entries.
    /// </summary>
    public class CommunicationModel
    {
        /// <summary>
        /// 记录的路径
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 调用的类名
        /// </summary>
        public string Name { get; set; }
    }
}
