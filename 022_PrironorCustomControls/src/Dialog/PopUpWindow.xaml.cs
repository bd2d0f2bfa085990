/*
 * Self-closing popup whose OK label counts down once per second on a DispatcherTimer. The window
 * closes when the count reaches zero or after On_Click sets flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// PopUpWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PopUpWindow : HsWindow
    {
        /// <summary>
        /// Starting at 30, the label shows 30 down to 1 on successive ticks, and the 31st tick
        /// closes the window, about 31 seconds after construction.
        /// </summary>
        private int countSecond = 30;
        private DispatcherTimer disTimer = new DispatcherTimer();
        private bool flag;

        public PopUpWindow()
        {
            InitializeComponent();
            lblSecond.Content = ResourceUtility.LoadString("strOK");
            disTimer.Tick += new EventHandler(disTimer_Tick);
            disTimer.Interval = new TimeSpan(0, 0, 0, 1);
            disTimer.Start();
        }

        //如果点击了确定，就停止计数，同时关闭窗口
        public void On_Click(object sender, EventArgs e)
        {
            // Closing waits for the next tick, so the window can stay open for up to one more
            // second.
            flag = true;
        }

        //方法会在一秒调用一次
        private void disTimer_Tick(object sender, EventArgs e)
        {
            if (countSecond == 0 || flag)
            {
                // The timer is stopped before Close so it does not tick again on a closed window.
                disTimer.Stop();
                this.Close();
                return;
            }

            // 如果在非UI线程中调用需要切换线程
            if (this.lblSecond.Dispatcher.CheckAccess())
            {
                setBtnContent(countSecond);
            }
            else
            {
                this.lblSecond.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    setBtnContent(countSecond);
                }));
            }
            countSecond--;
        }

        private void setBtnContent(int countSecond)
        {
            lblSecond.Content = ResourceUtility.LoadString("strOK") + "(" + countSecond.ToString() + ")";
        }
    }
}
