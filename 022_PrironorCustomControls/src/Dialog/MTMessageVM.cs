/*
 * Backs a popup that can hold several messages. AddMsg appends a Notification and makes it the
 * current one, while UpCommand and DownCommand page back and forth through the stored list. Both
 * paths end in switchMsg, which copies the message's type, title, text and checkbox state into
 * bindable properties. When more than one message is stored, the title gets a (current/total)
 * prefix. The per-type "no more warnings" choice lives in NotTipColl, keyed by the message's Type.
 * Toggling NotTip writes the current type's entry, and switchMsg reads it back whenever a message
 * is shown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Prironor.Common;
using Prironor.Common.Public;
using System.Windows;
using System.Windows.Input;
using Prironor.Log;
using Prironor.Common.Utilities;
using HSUCF.WPF.Core;

namespace Prironor.CustomControls.Dialog
{
    #region MT弹窗消息ViewModel

    internal class MTMessageVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Maps each message Type to the checkbox state last chosen for it. An entry appears the
        /// first time NotTip changes for that type, survives paging, and is removed only by
        /// ClearMsg.
        /// </summary>
        public ConcurrentDictionary<string, bool> NotTipColl;

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region 属性

        private List<Notification> Notifications { get; set; } //所有的消息


        private string title;
        private string currMsg;
        private int currIndex;      //当前消息的索引号
        private int totalCount;     //消息总数
        private string checkBoxTip;
        private bool notTip;
        private Visibility notTipVisible;
        #endregion
        public MTMessageVM()
        {
            currIndex = 0;
            Notifications = new List<Notification>();

            NotTipColl = new ConcurrentDictionary<string, bool>();
        }

        /// <summary>
        /// Key for NotTipColl in the NotTip setter, so it must be set before NotTip changes,
        /// because ConcurrentDictionary rejects a null key.
        /// </summary>
        private string CurrMsgType { get; set; } //当前显示消息的Type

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


        public int CurrIndex
        {
            get { return currIndex; }
            set
            {
                if (currIndex != value)
                {
                    currIndex = value;
                    OnPropertyChanged("CurrIndex");
                }
            }
        }
        public int TotalCount
        {
            get { return totalCount; }
            set
            {
                if (totalCount != value)
                {
                    totalCount = value;
                    OnPropertyChanged("TotalCount");
                }
            }
        }
        public string CheckBoxTip
        {
            get { return checkBoxTip; }
            set
            {
                if (checkBoxTip != value)
                {
                    checkBoxTip = value;
                    OnPropertyChanged("CheckBoxTip");
                }
            }
        }
        public bool NotTip
        {
            get { return notTip; }
            set
            {
                // Only a real change reaches ChangeNotTip, so switchMsg reloading an equal value
                // from NotTipColl writes nothing back.
                if (notTip != value)
                {
                    notTip = value;
                    ChangeNotTip(CurrMsgType, notTip);
                    OnPropertyChanged("NotTip");
                }
            }
        }

        public Visibility NotTipVisible
        {
            get { return notTipVisible; }
            set
            {
                if (notTipVisible != value)
                {
                    notTipVisible = value;
                    OnPropertyChanged("NotTipVisible");
                }
            }
        }
        /// <summary>
        /// A new message always becomes the current one. With two already stored, the third gives
        /// TotalCount 3 and CurrIndex 2, so its title reads "(3/3)" followed by the message title.
        /// </summary>
        public void AddMsg(Notification msg)
        {
            Notifications.Add(msg);
            TotalCount = Notifications.Count;
            CurrIndex = TotalCount - 1;
            switchMsg(Notifications[CurrIndex]);
        }

        /// <summary>
        /// Resets paging to the first slot and forgets every per-type checkbox choice along with
        /// the messages.
        /// </summary>
        public void ClearMsg()
        {
            CurrIndex = 0;
            NotTipColl.Clear();
            Notifications.Clear();
        }

        private void switchMsg(int index)
        {
            // Out-of-range indexes are ignored and the current display stays as it is.
            if (index < 0 || index >= Notifications.Count)
            {
                return;
            }
            switchMsg(Notifications[index]);
        }

        private void switchMsg(Notification msg)
        {
            // Type is recorded first so that the NotTip assignment below is keyed to this message,
            // not the previous one.
            CurrMsgType = msg.Type;

            Title = pageInfo() + msg.Title;
            CurrMsg = msg.Msg;

            CheckBoxTip = ResourceUtility.LoadString("strNoMoreWarn") + msg.Title;

            bool tempNotTip = false;
            // TryGetValue leaves false for a type that was never toggled, so unseen types start
            // unchecked.
            NotTipColl.TryGetValue(msg.Type, out tempNotTip);
            NotTip = tempNotTip;

            NotTipVisible = msg.ShowNotTip == true ? Visibility.Visible : Visibility.Hidden;

        }

        /// <summary>
        /// Reads the currIndex field, so CurrIndex must already point at the message being shown.
        /// With zero or one message there is no prefix.
        /// </summary>
        private string pageInfo()
        {
            if (Notifications.Count <= 1)
            {
                return string.Empty;
            }
            return string.Format("({0}/{1})", currIndex + 1, Notifications.Count);
        }

        /// <summary>
        /// Overwrites the existing entry for the type, or adds one when there is none. TryUpdate
        /// succeeds only if the entry still holds the value just read.
        /// </summary>
        private void ChangeNotTip(string type, bool notTip)
        {
            bool notTipColl;
            if (NotTipColl.TryGetValue(type, out notTipColl))
            {
                NotTipColl.TryUpdate(type, notTip, notTipColl);
                return;
            }

            NotTipColl.TryAdd(type, notTip);

        }

        /// <summary>
        /// Each read of the property builds a new command. At the first message it does nothing;
        /// otherwise it steps back one and redisplays.
        /// </summary>
        public ICommand UpCommand
        {
            get
            {
                {
                    return new RelayCommand(() =>
                       {
                           if (CurrIndex == 0)
                           {
                               return;
                           }
                           CurrIndex--;
                           switchMsg(CurrIndex);
                       });
                }
            }
        }
        public ICommand DownCommand
        {
            get
            {
                {
                    return new RelayCommand(() =>
                       {
                           // Stops at the last stored message; otherwise it moves forward one and
                           // redisplays.
                           if (CurrIndex >= Notifications.Count - 1)
                           {
                               return;
                           }
                           CurrIndex++;
                           switchMsg(CurrIndex);
                       });
                }
            }
        }
    }
    #endregion
}
