/*
 * Hours-minutes-seconds editor in which the UserTime dependency property holds the only stored
 * time. Hour, Minute and Second read from it, and their setters turn a new value into a delta
 * applied by UIUpdateSource, so out-of-range entries carry into the other fields and the date.
 * Arrow keys Up and Down and the mouse wheel step the focused box by one unit, while Left and
 * Right move focus between the three boxes. Each UserTime change runs StaticInterCallBack, which
 * raises PropertyChanged for the three parts and the bubbling TimeUpdated event.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.CustomControls
{
    /// <summary>
    /// 时间显示控件，格式hh:mm:ss，精确到秒，可滑动调节
    /// </summary>
    public partial class TimeTextBox : UserControl, INotifyPropertyChanged
    {
        #region 前台接口
        /// <summary>
        /// Only the time of day is shown, but the date part is kept. Steps past midnight carry into
        /// it: 23:59:59 plus one second shows 00:00:00 on the next day. On the first day (the
        /// default DateTime.MinValue) a step below 00:00:00 wraps within that day instead.
        /// </summary>
        [Description("获取或设置当前时间(精确到秒且日期无效)")]
        public DateTime UserTime
        {
            get { return (DateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        public static readonly DependencyProperty TimeProperty =
                    DependencyProperty.Register("UserTime",
                                            typeof(DateTime),
                                            typeof(TimeTextBox),
                                            new PropertyMetadata(new PropertyChangedCallback(StaticInterCallBack)));

        #endregion
        #region  INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
        #region 内部实现

        #region 事件路由

        public event RoutedPropertyChangedEventHandler<DateTime> TimeUpdated
        {
            add { AddHandler(TimeUpdatedEvent, value); }
            remove { RemoveHandler(TimeUpdatedEvent, value); }
        }

        public static readonly RoutedEvent TimeUpdatedEvent =
                    EventManager.RegisterRoutedEvent("TimeUpdated",
                                                    RoutingStrategy.Bubble,
                                                    typeof(RoutedPropertyChangedEventHandler<DateTime>),
                                                    typeof(TimeTextBox));
        #endregion
        #region 底层类接口

        private void InterTimeUpdated(DateTime NewValue, DateTime OldVale)
        {
            // The callback runs after UserTime already holds NewValue, so each setter computes a
            // delta of zero and changes nothing. These assignments only raise PropertyChanged for
            // Hour, Minute and Second.
            Hour = NewValue.Hour;
            Minute = NewValue.Minute;
            Second = NewValue.Second;

            // Raised after the part notifications, with the old and new full DateTime values. It
            // bubbles to ancestors.
            var args = new RoutedPropertyChangedEventArgs<DateTime>(OldVale, NewValue, TimeUpdatedEvent);
            RaiseEvent(args);
        }

        private static void StaticInterCallBack(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue == null)
            {
                return;
            }
            var box = sender as TimeTextBox;
            if (box == null)
            {
                return;
            }
            box.InterTimeUpdated((DateTime)args.NewValue, (DateTime)args.OldValue);
        }
        #endregion
        public int Hour
        {
            get { return UserTime.Hour; }
            // Setting Hour from 10:30:00 to 25 gives a delta of 15 hours, so the time becomes
            // 01:30:00 on the next day. Setting it to -1 on a later date gives 23:30:00 on the
            // previous day.
            set { this.UIUpdateSource(value - UserTime.Hour, 0, 0); OnPropertyChanged("Hour"); }
        }
        public int Minute
        {
            get { return UserTime.Minute; }
            set { this.UIUpdateSource(0, value - UserTime.Minute, 0); OnPropertyChanged("Minute"); }
        }
        public int Second
        {
            get { return UserTime.Second; }
            set { this.UIUpdateSource(0, 0, value - UserTime.Second); OnPropertyChanged("Second"); }
        }

        //通过UI层增量changer和userTime，执行最有效的算法，任何经过当前控件的时间数据都应该调用此方法
        private void UIUpdateSource(int hour, int minute, int second)
        {
            if (hour == 0 && minute == 0 && second == 0)
            {
                return;
            }
            // TimeSpan accepts negative parts and parts beyond 23 or 59, so any delta can be
            // expressed here.
            var timespan = new TimeSpan(hour, minute, second);
            // The first day has no day before it, so a step below its 00:00:00 adds a day back:
            // 00:00:00 minus one hour shows 23:00:00, as it does on any other date.
            if (timespan < DateTime.MinValue - UserTime)
            {
                timespan = timespan + TimeSpan.FromDays(1);
            }
            // Assigning the property runs the change callback. DateTime addition throws
            // ArgumentOutOfRangeException if the result would pass DateTime.MaxValue.
            UserTime = UserTime + timespan; //重新赋值
        }
        #endregion

        #region 外部调用封

        public TimeTextBox()
        {
            InitializeComponent();
            // Passing true for handledEventsToo makes these handlers run even when the TextBox
            // itself marks the key, wheel or mouse-up event handled.
            hourbox.AddHandler(KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            minutebox.AddHandler(KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            secondbox.AddHandler(KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            hourbox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(TextBox_MouseWheel), true);
            minutebox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(TextBox_MouseWheel), true);
            secondbox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(TextBox_MouseWheel), true);
            hourbox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(TextBox_MouseUp), true);
            minutebox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(TextBox_MouseUp), true);
            secondbox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(TextBox_MouseUp), true);

        }
        #endregion
        #region 事件响应


        private void TextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var box = sender as TextBox;
            if (box == null)
            {
                return;
            }
            // A negative Delta means the wheel turned down. A Delta of zero changes nothing, but
            // the caret is still moved to the end.
            if (e.Delta < 0)
            {
                UIOperateChanged(sender as TextBox, -1); //向下滚，值变小
            }
            else
                if (e.Delta > 0)
                {
                    UIOperateChanged(sender as TextBox, 1); //向上滚，值变大
                }
            box.SelectionStart = box.Text.Length;
        }
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox == null)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Up:
                    UIOperateChanged(textbox, 1);
                    break;
                case Key.Down:
                    UIOperateChanged(textbox, -1);
                    break;
                case Key.Left:
                    // Left and Right call the Key overload, which moves focus instead of changing
                    // the time.
                    UIOperateChanged(textbox, e.Key);
                    break;
                case Key.Right:
                    UIOperateChanged(textbox, e.Key);
                    break;
                default:
                    break;
            }
        }

        //获取焦点全选
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as TextBox;
            // Together with the MouseUp handler, this selects all the text so typing replaces the
            // whole field.
            box.SelectAll();
            box.SelectionLength = box.Text.Length;
        }
        //触屏是不会触发gotfocus事件，采用鼠标键抬起事件触发
        private void TextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var box = sender as TextBox;
            if (box == null)
            {
                return;
            }

            box.SelectAll();
        }
        //上下按键操作
        private void UIOperateChanged(TextBox box, int delta)
        {
            // The box is matched by reference. Any other TextBox leaves the time unchanged.
            if (box == hourbox)
            {
                UIUpdateSource(delta, 0, 0);
            }
            else if (box == minutebox)
            {
                UIUpdateSource(0, delta, 0);
            }
            else if (box == secondbox)
            {
                UIUpdateSource(0, 0, delta);
            }
            box.SelectionStart = box.Text.Length;
        }
        //左右按键操作
        private void UIOperateChanged(TextBox box, Key dkey)
        {
            switch (dkey)
            {
                case Key.Left:
                    // Left from the hour box and Right from the second box return early, so focus
                    // does not wrap around and the caret is not moved.
                    if (box == minutebox)
                    {
                        hourbox.Focus();
                    }
                    else if (box == secondbox)
                    {
                        minutebox.Focus();
                    }
                    else
                        return;
                    break;
                case Key.Right:
                    if (box == hourbox)
                    {
                        minutebox.Focus();
                    }
                    else if (box == minutebox)
                    {
                        secondbox.Focus();
                    }
                    else
                        return;
                    break;
            }
            // The caret is placed at the end of the box that is losing focus, not the one gaining
            // it.
            box.SelectionStart = box.Text.Length;
        }
        #endregion
    }
}
