/*
 * Provides a reusable notification window. Each ShowMsg call wraps its arguments in a
 * Notification, adds it to the window's MTMessageVM and shows the window without blocking.
 * Notification raises PropertyChanged for Title, Msg and ShowNotTip only when the value really
 * changes. On OK the window gathers the NotTipColl keys whose value is true, hands them to
 * NotTipNofity subscribers, clears the messages and hides. Closing is cancelled and turned into
 * the same clear-and-hide, so one instance can show messages again later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using Prironor.Common.Config;
using Prironor.Common.Public;


using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.Dialog
{
    public class Notification : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot make the call fail.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        private string title;
        private string msg;
        private bool showNotTip;

        public Notification(string type, string title, string msg, bool showNtTip)
        {
            Type = type;
            Title = title;
            Msg = msg;
            ShowNotTip = showNtTip;
        }

        /// <summary>
        /// Unlike the other properties, Type raises no change notification, so the UI does not see
        /// a later change to it.
        /// </summary>
        public string Type { get; set; }

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string Msg
        {
            get { return msg; }
            set
            {
                if (msg != value)
                {
                    msg = value;
                    OnPropertyChanged("Msg");
                }
            }
        }

        public bool ShowNotTip
        {
            get { return showNotTip; }
            set
            {
                if (showNotTip != value)
                {
                    showNotTip = value;
                    OnPropertyChanged("ShowNotTip");
                }
            }
        }
    }
   
    public partial class MTMessage : HsWindow
    {
        private readonly MTMessageVM vm;

        public event Action<Dictionary<string, bool>> NotTipNofity;

        public MTMessage()
        {
            InitializeComponent();
            vm = new MTMessageVM();
            DataContext = vm;
        }

        public void ShowMsg(string type, string title, string msg,bool showNotTip = true, bool showActivated = false)
        {
            // With the default false the window appears without taking activation from the window
            // the user is working in.
            ShowActivated = showActivated;
            vm.AddMsg(new Notification(type, title,msg,showNotTip));
            Show();
        }

        private void OkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var dic = new Dictionary<string, bool>();
            // Only entries set to true are passed on, so subscribers see just the keys the user
            // ticked.
            foreach (var itm in vm.NotTipColl)
            {
                if (itm.Value)
                {
                    dic.Add(itm.Key, itm.Value);
                }
            }
            // Subscribers are notified even when nothing was ticked, in which case they get an
            // empty dictionary.
            if (NotTipNofity != null)
            {
                NotTipNofity(dic);
            }
            vm.ClearMsg();
            Hide();
        }

       

        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window object alive so ShowMsg can show it again.
            e.Cancel = true;
            vm.ClearMsg();
            Hide();
        }
    }
}
