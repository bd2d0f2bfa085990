/*
 * View model behind PromptMessage. It exposes the current prompt's title and text plus the
 * ShowAgain flag for binding, and AddMsg copies a NotificationPrompt's Title and Msg into them.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using Prironor.Common;
using Prironor.Common.Public;
using System.Windows;
using Prironor.Log;
using Prironor.Common.Utilities;
using HSUCF.WPF.Core;

namespace Prironor.CustomControls.Dialog
{
    #region MT弹窗消息ViewModel

    class PromptMessageVM : INotifyPropertyChanged
    {
    
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region 属性

        private List<NotificationPrompt> Notifications { get; set; } //所有的消息


        private string title;
        private string currMsg;
        private bool _ShowAgain;
        #endregion
        public PromptMessageVM()
        {
            Notifications = new List<NotificationPrompt>();

        }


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

        public string CurrMsg
        {
            get { return currMsg; }
            set
            {
                if (currMsg != value)
                {
                    currMsg = value;
                    OnPropertyChanged("CurrMsg");
                }
            }
        }
        
        /// <summary>
        /// Unlike Title and CurrMsg, this setter raises PropertyChanged on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool ShowAgain
        {
            get { return _ShowAgain; }
            set {
                _ShowAgain = value;
                OnPropertyChanged("ShowAgain");
            }
        }
        /// <summary>
        /// Each call overwrites the displayed title and text, so only the latest prompt is visible.
        /// The prompt's Type and ShowNotTip are not copied.
        /// </summary>
        public void AddMsg(NotificationPrompt msg)
        {
            CurrMsg = msg.Msg;
            Title = msg.Title;
        }

    }
    #endregion
}
