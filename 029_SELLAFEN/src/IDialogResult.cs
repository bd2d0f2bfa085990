/*
 * Exposes a nullable bool dialog outcome: true, false or unset.
 */
using System;
using System.Windows;

namespace SELLAFEN
{
    /// <summary>
    /// 接口定义： 修改弹框属性，让弹框能获取当前触发事件最小窗口
    /// </summary>
    public interface IDialogResult
    {
        Nullable<bool> DialogResult { get; set; }
    }
}
