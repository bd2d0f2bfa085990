/*
 * Algorithm run command: start, stop or undo, valued 0 to 2.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 算法执行操作
    /// </summary>
    public enum RunOpertor
    {
        [Description("启动")]
        Start,
        [Description("停止")]
        Stop,
        [Description("撤销")]
        Undo,
    }
}
