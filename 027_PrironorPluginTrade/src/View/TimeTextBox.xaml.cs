/*
 * Edits the time of day held in the UserTime dependency property through three text boxes: arrow
 * keys and the mouse wheel step the hour, minute or second by one, Left and Right move focus
 * between boxes, and a click selects the box's text. Every edit becomes a TimeSpan added to
 * UserTime; the property callback then raises PropertyChanged for Hour, Minute and Second and
 * bubbles a TimeUpdated routed event carrying the old and new values.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// TimeTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class TimeTextBox : UserControl, INotifyPropertyChanged
    {

        [Description("获取或设置当前时间(精确到秒且日期无效)")]
        public DateTime UserTime
        {
            get { return (DateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty,value); }
        }

        //如果要设置属性依赖必须保证属性名称与注册的名称相同由大小写
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("UserTime", typeof (DateTime), typeof (TimeTextBox),new PropertyMetadata(StaticInterCallBack));

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged!=null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        //自定义路由事件
        public static readonly RoutedEvent TimeUpdatedEvent =
            EventManager.RegisterRoutedEvent("TimeUpdated",RoutingStrategy.Bubble,typeof (RoutedPropertyChangedEventHandler<DateTime>),typeof (TimeTextBox));

        //自定义路由事件本事件
        public event RoutedPropertyChangedEventHandler<DateTime> TimeUpdated
        {
            add { AddHandler(TimeUpdatedEvent, value); }
            remove { RemoveHandler(TimeUpdatedEvent,value); }
        }

        //更新
        private void InterTimeUpdated(DateTime NewValue, DateTime OldVale)
        {
            // UserTime already holds NewValue when these assignments run, so each setter computes
            // a zero difference, UIUpdateSource returns at once, and the only effect is the
            // PropertyChanged notification for that part.
            Hour = NewValue.Hour;
            Minute = NewValue.Minute;
            Second = NewValue.Second;
            // Raised for every UserTime change, whether it comes from code or from the boxes.
            var arg = new RoutedPropertyChangedEventArgs<DateTime>(OldVale, NewValue, TimeUpdatedEvent);
            RaiseEvent(arg);
        }

        private static void StaticInterCallBack(DependencyObject sender,DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue==null)
            {
                return;
            }
            var box    = sender as TimeTextBox;
            if (box==null)
            {
                return;
            }
            box.InterTimeUpdated((DateTime)args.NewValue, (DateTime)args.OldValue);
        }
        //通过UI手动更改时表示时间只更改时间则日期维持原始状态
        public int Hour
        {
            get { return UserTime.Hour; }
            set 
            {
                // The new hour becomes a difference from the current one: at 10:30:00, setting 13
                // adds 3 hours to give 13:30:00, while setting 25 adds 15 hours and carries into
                // the next day at 01:30:00. Minute and Second work the same way.
                UIUpdateSource(value-UserTime.Hour, 0, 0);
                OnPropertyChanged("Hour");
            }
        }

        public int Minute
        {
            get { return UserTime.Minute; }
            set 
            {
                UIUpdateSource(0,value-UserTime.Minute,0);
                OnPropertyChanged("Minute");
            }
        }
        public int Second
        {
            get { return UserTime.Second; }
            set {
                UIUpdateSource(0,0,value-UserTime.Second);
                OnPropertyChanged("Second");
            }
        }

        //通过UI
        private void UIUpdateSource(int hour, int minute, int second)
        {
            // A zero step leaves UserTime untouched, so no property callback or TimeUpdated event
            // follows.
            if (hour==0&&minute==0&&second==0)
            {
                return;
            }
            // TimeSpan normalises the parts, so adding one second to 10:59:59 gives 11:00:00 and
            // the minute and hour boxes change too. The first day (the default DateTime.MinValue)
            // has no day before it, so a step below its 00:00:00 adds a day back and wraps within it.
            var timespan = new TimeSpan(hour, minute, second);
            // MinValue - UserTime is zero or negative, the time already elapsed since the first
            // instant, so a step more negative than that would land before MinValue. At 00:00:00
            // on that day, -1 second adds a day and yields 23:59:59 of the same first day.
            if (timespan < DateTime.MinValue - UserTime)
            {
                timespan += TimeSpan.FromDays(1);
            }
            this.UserTime += timespan;
        }

        public TimeTextBox()
        {
            InitializeComponent();
            // The true argument runs the handler even for events the TextBox has already marked
            // handled, as it does for keys it uses for caret movement such as the arrows.
            hourbox.AddHandler(KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            minutebox.AddHandler(KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            secondbox.AddHandler(KeyDownEvent, new KeyEventHandler(TextBox_KeyDown), true);
            //鼠标
            hourbox.AddHandler(MouseWheelEvent,new MouseWheelEventHandler(TextBox_MouseWheel),true);
            minutebox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(TextBox_MouseWheel), true);
            secondbox.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(TextBox_MouseWheel), true);

            //鼠标选中事件
            hourbox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(TextBox_MouseUp), true);
            minutebox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(TextBox_MouseUp), true);
            secondbox.AddHandler(MouseUpEvent, new MouseButtonEventHandler(TextBox_MouseUp), true);
        }


        #region 控件功能逻辑
        private void TextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var box = sender as TextBox;
            if (box==null)
            {
                return;
            }
            //将TEXT实时更新
            if (e.Delta<0)
            {
                UIOperateChanged(sender as TextBox, -1);
            }else if (e.Delta>0)
            {
                UIOperateChanged(sender as TextBox, 1);
            }
            // Puts the caret after the text once the step has been applied.
            box.SelectionStart = box.Text.Length;
        }

        // 按键改变；
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var box = sender as TextBox;
            if (box == null) return;
            // Keys other than the four arrows fall through without action here, so the TextBox
            // handles them as usual.
            switch (e.Key)
            {
                   case Key.Up:UIOperateChanged(box,1);
                    break;
                    case Key.Down:UIOperateChanged(box,-1);
                    break;
                case Key.Left: UIOperateChanged(box,Key.Left);
                    break;
                    case Key.Right:UIOperateChanged(box,Key.Right);
                    break;

            }

        }

        // 获得焦点选中整个text；
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var box = sender as TextBox;
            box.SelectAll();
            box.SelectionLength = box.Text.Length;
        }

        //鼠标松开选中整打文本
        private void TextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var box = sender as TextBox;
            if (box==null)
            {
                return;
            }
            // Selecting all on release means text typed next replaces the whole value.
            box.SelectAll();
        }


        // Ui通过鼠标滚轮和键盘向上向下更改时间
        private void UIOperateChanged(TextBox box,int delta)
        {
            // A box that is none of the three changes nothing but still gets its caret moved.
            if (box==hourbox)
            {
                UIUpdateSource(delta, 0, 0);
            }else if (box==minutebox)
            {
                
                    UIUpdateSource(0, delta, 0);
            }else if (box==secondbox)
            {
                UIUpdateSource(0, 0, delta);
            }

            box.SelectionStart = box.Text.Length;

        }

        //键盘左右键不更改时间只改变焦点位置小时->分钟->秒
        private void UIOperateChanged(TextBox box,Key dkey)
        {
            switch (dkey)
            {
                case Key.Left: 
                        // Focus moves only to an adjacent box; Left in hourbox and Right in
                        // secondbox return early, so there is no wrap and the caret is left where
                        // it was.
                        if (box==minutebox)
                        {
                            hourbox.Focus();
                        }else if (box==secondbox)
                        {
                            minutebox.Focus();
                        }else
                        {
                             return;
                        }
                        
                    break;
                    case Key.Right: 
                        if (box==hourbox)
                        {
                            minutebox.Focus();
                        }else if (box==minutebox)
                        {
                            secondbox.Focus();
                        }else
                        {
                            return;
                        }
                    break;

            }

           // The caret is moved in the box that lost focus, not in the one that gained it.
           box.SelectionStart = box.Text.Length;

        }

#endregion

    }
}
