/*
 * Keeps the queue of pop-up notifications for the message window and exposes the one being viewed
 * through change-notifying properties for binding. AddMsg appends a notification and jumps to it,
 * and UpCommand and DownCommand step CurrIndex through the list. On each move, switchMsg copies
 * the chosen notification's title, text and stored "don't show again" state into the bound
 * properties. The NotTip setter writes back into NotTipColl under the current message type, so the
 * choice is kept per type until ClearMsg empties both the list and that dictionary. MTMessage
 * reads NotTipColl when the user confirms.
 */
using HSUCF.WPF.Core;
using Prironor.Common.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace CommonDataInterfaceCenter
{
    class MTMessageVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds, per message type, whether the suppress checkbox was ticked. MTMessage.OkClick
        /// forwards only the true entries, and ClearMsg empties it.
        /// </summary>
        public ConcurrentDictionary<string,bool>NotTipColl;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private string title;
        private string currMsg;
        private int currIndex;
        private int totalCount;
        private string checkBoxTip;
        private bool notTip;
        private Visibility notTipVisible;

        /// <summary>
        /// Notifications in arrival order; CurrIndex is a position in this list.
        /// </summary>
        private List<Notification> Notifications { get; set; }
        public MTMessageVM()
        {
            currIndex = 0;
            Notifications = new List<Notification>();
            NotTipColl = new ConcurrentDictionary<string, bool>();
        }
        /// <summary>
        /// Type of the notification on display, used by the NotTip setter as its key in NotTipColl.
        /// </summary>
        private string CurrMsgType { get; set; }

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
                    OnPropertyChanged(nameof(Title));
                }
            }
        }
        public string CurrMsg
        {
            get
            {
                return currMsg;
            }
            set
            { 
                if(currMsg!=value)
                {
                    currMsg = value;
                    OnPropertyChanged(nameof(CurrMsg));
                }
            }
        }
        public int CurrIndex
        {
            get
            {
                return currIndex;
            }
            set
            { 
                if(currIndex!=value)
                {
                    currIndex = value;
                    OnPropertyChanged(nameof(CurrIndex));
                }
            }
        }
        public int TotalCount
        {
            get
            {
                return totalCount;
            }
            set
            { 
                if(totalCount!=value)
                {
                    totalCount = value;
                    OnPropertyChanged(nameof(TotalCount));
                }
            }

        }
        public string CheckBoxTip
        {
            get
            {
                return checkBoxTip;
            }
            set
            {
                if (checkBoxTip != value)
                {
                    checkBoxTip = value;
                    OnPropertyChanged(nameof(CheckBoxTip));
                }
            }
        }

        /// <summary>
        /// Whether the checkbox binding or switchMsg sets it, a changed value is stored under
        /// CurrMsgType before listeners are notified.
        /// </summary>
        public bool NotTip
        {
            get
            {
                return notTip;
            }
            set
            {
                if (notTip != value)
                {
                    notTip = value;
                    ChangeNotTip(CurrMsgType, notTip);
                    OnPropertyChanged(nameof(NotTip));
                }
            }
        }

        public Visibility NotTipVisible
        {
            get
            {
                return notTipVisible;
            }
            set
            {
                if (notTipVisible != value)
                {
                    notTipVisible = value;
                    OnPropertyChanged(nameof(NotTipVisible));
                }
            }
        }

        /// <summary>
        /// Always shows the newest message. After a third message is added, TotalCount is 3 and
        /// CurrIndex is 2, so the title is prefixed "(3/3)". Both must be set before switchMsg,
        /// because pageInfo reads them.
        /// </summary>
        public void AddMsg(Notification msg)
        {
            Notifications.Add(msg);
            TotalCount=Notifications.Count;
            CurrIndex =TotalCount-1;


            switchMsg(Notifications[CurrIndex]);
           
        }

        /// <summary>
        /// TotalCount is not reset here; the next AddMsg recomputes it from the emptied list.
        /// </summary>
        public void ClearMsg()
        {
            CurrIndex = 0;
            NotTipColl.Clear();
            Notifications.Clear();
        }

        /// <summary>
        /// Out-of-range indexes are ignored, so stepping past either end has no effect.
        /// </summary>
        void switchMsg(int index)
        {
            if (index < 0||index>=Notifications.Count) return;
            switchMsg(Notifications[index]);
        }
        void switchMsg(Notification msg)
        {
            // Must be set before NotTip below, or restoring the stored flag would be written under
            // the previous message's type.
            CurrMsgType = msg.Type;
            // The page prefix appears only when more than one message is queued, for example
            // "(2/3)" ahead of the message title.
            Title = pageInfo() + msg.Title;
            CurrMsg = msg.Msg;

            CheckBoxTip = ResourceUtility.LoadString("strNoMoreWarn") + msg.Title;
            bool isNotTip = false;
            // When the type has no entry, TryGetValue leaves isNotTip false, so a type seen for
            // the first time starts unticked.
            NotTipColl.TryGetValue(msg.Type, out isNotTip);
            NotTip = isNotTip;
            NotTipVisible = msg.ShowNotTip ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Reads the currIndex field, so CurrIndex must already point at the message being shown.
        /// </summary>
        string pageInfo()
        {
            if (Notifications.Count <= 1) return string.Empty;
            return $"({currIndex + 1}/{Notifications.Count})";
        }

        void ChangeNotTip(string type,bool notTip)
        {
            bool isNotTip;
            // Updates an existing entry by comparing it with the value just read; otherwise it
            // adds one.
            if (NotTipColl.TryGetValue(type, out isNotTip))
            {
                NotTipColl.TryUpdate(type, notTip, isNotTip);
            }
            else
            {
                NotTipColl.TryAdd(type, notTip);
            }
        }

        public System.Windows.Input.ICommand UpCommand
        {
            get
            {
                return new RelayCommand(() => {

                    // Each read of this property builds a new RelayCommand. Going back stops at
                    // the first message.
                    if (CurrIndex == 0) return;
                    CurrIndex--;
                    switchMsg(CurrIndex);
                });
            }
        }
        public System.Windows.Input.ICommand DownCommand
        {
            get
            {
                return new RelayCommand(() => {
                  
                    // Going forward stops at the last message.
                    if (CurrIndex >= Notifications.Count - 1) return;
                    CurrIndex++;
                    switchMsg(CurrIndex);
                });
            }
        }
    

    }
}
