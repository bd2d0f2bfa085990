using System;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 策略基类
    /// </summary>
    public class StrategyBase
    {
        /// <summary>
        /// 类型
        /// </summary>
        public String Type;

        /// <summary>
        /// 内容长度
        /// </summary>
        public uint Length;

        /// <summary>
        /// 内容
        /// </summary>
        public byte[] Content;

        /// <summary>
        /// 设置内容
        /// </summary>
        /// <param name="pContent">内容</param>
        /// <param name="len">内容大小</param>
        public void SetContent(byte[] pContent, uint len)
        {
        }

        /// <summary>
        /// 获得内容
        /// </summary>
        /// <returns>内容</returns>
        public byte[] GetContent()
        {
            // Returns the stored array itself, so changes made by the caller show up in this
            // instance.
            return Content;
        }
    }
}
