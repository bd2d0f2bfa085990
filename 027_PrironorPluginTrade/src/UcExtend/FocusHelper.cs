/*
 * Moves keyboard focus down or up one stop. When a TextBox has focus, it synthesises Tab or
 * Shift+Tab presses through user32 keybd_event, so the move takes the normal keyboard input path.
 * For any other focused element, it asks WPF's MoveFocus to traverse Next or Previous.
 */
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;


namespace Prironor.Plugin.Trade.UcExtend
{
    /// <summary>
    /// 目前来看，可能切换到右侧焦点的键盘动作都发生在输入焦点，如果右侧部分是一个例外，可以采用预置元素的方法
    /// </summary>
    public class FocusHelper
    {
        #region C#模仿键盘按键
        [DllImport("user32.dll", SetLastError = true)]
        static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
        #endregion

        public static void ToDownFocus()
        {
            if (IsInputElement())
            {
                SendTabKey();
                return;
            }
            FElementMoveFocus(FocusNavigationDirection.Next);
        }

        public static void ToUpFocus()
        {
            if (IsInputElement())
            {
                SendShiftTabKey();
                return;
            }
            FElementMoveFocus(FocusNavigationDirection.Previous);
        }

        /// <summary>
        /// Does nothing when the focused element is not a UIElement or nothing has focus.
        /// </summary>
        static void FElementMoveFocus(FocusNavigationDirection focusNavigationDirection)
        {
            TraversalRequest tRequest = new TraversalRequest(focusNavigationDirection);
            UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
            if (keyboardFocus != null)
            {
                keyboardFocus.MoveFocus(tRequest);
            }
        }

        static bool IsInputElement()
        {
            if (Keyboard.FocusedElement is TextBox)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each key is sent as a press followed by a release; without the release the key would
        /// stay down.
        /// </summary>
        static void SendTabKey()
        {
            keybd_event(0x9, 0, 0, 0); //9是tab键 
            keybd_event(0x9, 0, 0x2, 0); //9是tab键  抬起操作
        }

        static void SendShiftTabKey()
        {
            // The 0xA0 key goes down before Tab, so Tab is pressed while it is held, and it is
            // released before Tab.
            keybd_event(0xA0, 0, 0, 0);
            keybd_event(0x9, 0, 0, 0); //9是tab键 
            keybd_event(0xA0, 0, 0x2, 0);
            keybd_event(0x9, 0, 0x2, 0); //9是tab键  抬起操作
        }
    }
}
