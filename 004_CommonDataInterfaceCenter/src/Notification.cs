/*
 * Defines a notification (type, title, text, and whether to offer the suppress checkbox) with
 * change notification, plus the MTMessage window that displays them. ShowMsg wraps its arguments
 * in a Notification, passes it to MTMessageVM.AddMsg and shows the window. OkClick gathers the
 * types the user chose to suppress, raises NotTipNofity with them, clears the view model and hides
 * the window. Closing is cancelled and turned into clear-and-hide, so one window instance can be
 * shown again and again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Prironor.Common.Utilities;

namespace CommonDataInterfaceCenter
{
    public class Notification : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propertyName));
        }

        private string title;
        private string msg;
        private bool showNotTip;


        /// <summary>
        /// Groups notifications for suppress tracking in MTMessageVM.NotTipColl. Unlike the other
        /// properties, it raises no change notification.
        /// </summary>
        public string Type { get; set; }
        public Notification(string type,string title, string msg, bool showNtTip)
        {
            Type = type;
            this.Title = title;
            this.Msg = msg;
            this.ShowNotTip = showNtTip;
        }

        public string Title 
        {
            get
            {
                return title;
            }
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
            get
            {
                return msg;
            }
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
            get
            {
                return showNotTip;
            }
            set
            { 
                if(showNotTip!=value)
                {
                    showNotTip = value;
                    OnPropertyChanged("ShowNotTip");
                }
            }
        }
    }
}


namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// MTMessage.xaml 的交互逻辑
    /// </summary>
    public partial class MTMessage : HsWindow
    {
        private MTMessageVM vm;
        /// <summary>
        /// Receives only the types whose suppress flag is true, in a newly built dictionary, so the
        /// ClearMsg that follows does not empty what listeners got.
        /// </summary>
        public event Action<Dictionary<string, bool>>NotTipNofity;
        public MTMessage()
        {
            InitializeComponent();
            vm = new MTMessageVM();
            this.DataContext = vm;
        }

        /// <summary>
        /// Each call appends a message and the window shows the newest one. showNotTip defaults to
        /// true.
        /// </summary>
        public void ShowMsg(string type,string title,string msg,bool showNotTip=true)
        {
            vm.AddMsg(new Notification(type,title, msg, showNotTip));
            
            Show();
        }

        void OkClick(object sender,RoutedEventArgs e)
        {
            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            foreach (var item in vm.NotTipColl)
            {
                if (item.Value)
                {
                    dic.Add(item.Key, item.Value);
                }
            }
            // Must run before ClearMsg, which empties NotTipColl.
            NotTipNofity?.Invoke(dic);
            //清除提示信息
            vm.ClearMsg();

            Hide();
        }
        private void HsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the window alive for later ShowMsg calls. Unlike OkClick, suppress
            // choices are dropped here without notifying listeners.
            e.Cancel = true;
            vm.ClearMsg();
            Hide();
        }
    }
}
