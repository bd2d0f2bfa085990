/*
 * Holds one process-wide list of client notices and exposes the current one to a message window.
 * The single instance, created with the type, loads the operator's existing notices from the
 * client service. It then appends each notice the service pushes through RspClientNoticeNotify.
 * AddMsg jumps to the newest entry, UpCommand and DownCommand move CurrIndex through the list, and
 * switchMsg copies the chosen entry's fields into the bound properties.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class NotifyMessageVM : INotifyPropertyChanged
    {

        /// <summary>
        /// Kept in arrival order. CurrIndex indexes into it, and TotalCount mirrors its length
        /// after each AddMsg.
        /// </summary>
        private List<NotificationInfo> Notifications { get; set; }

        public NotifyMessageVM()
        {
            currIndex = 0;
            NotShow = false;

            WindowTitle = ResourceUtility.LoadString("strSysMessage");

            Notifications = new List<NotificationInfo>();
            NotTipColl = new ConcurrentDictionary<string, bool>();
            UserBase user = ClientService.GetInstance().GetOprUsers();
            //将公告数据获取到并循环添加
            foreach (var rspClientNotice in ClientService.GetInstance().GetClientNotice(user))
            {
                // Each notice becomes an entry whose time text joins Date and Time with a slash.
                // Each AddMsg moves to the new entry, so after the loop the last notice returned
                // is on display.
                AddMsg(new NotificationInfo(string.Format("{0}/{1}", rspClientNotice.Date, rspClientNotice.Time), rspClientNotice.Title,
                    rspClientNotice.Content , true, rspClientNotice.FundAccount));
            }
            // Notices answered or pushed later are added as they come, while the window is open.
            ClientService.GetInstance().RspClientNoticeNotify += rspClientNotice => AddMsg(new NotificationInfo(string.Format("{0}/{1}", rspClientNotice.Date, rspClientNotice.Time),
                rspClientNotice.Title, rspClientNotice.Content, true, rspClientNotice.FundAccount));
        }

        #region 属性
        /// <summary>
        /// Cleared together with the list in ClearMsg. Nothing else in this class reads or writes
        /// it.
        /// </summary>
        public ConcurrentDictionary<string, bool> NotTipColl;

        private string datetime { get; set; }
        public string DateTime
        {
            get { return datetime; }
            set
            {
                if (datetime != value)
                {
                    datetime = value;
                    OnPropertyChanged("DateTime");
                }
            }
        }
        private string title;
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

        private string currMsg;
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
        private int currIndex;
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
        private int totalCount;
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
        private string checkBoxTip;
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
        private string numinfo;
        public string Numinfo
        {
            get { return numinfo; }
            set
            {
                if (numinfo != value)
                {
                    numinfo = value;
                    OnPropertyChanged("Numinfo");
                }
            }
        }
        private bool notShow;
        public bool NotShow
        {
            get { return notShow; }
            set
            {
                if (notShow != value)
                {
                    notShow = value;
                    OnPropertyChanged("NotShow");
                }
            }
        }

        // 窗口标题
        private string windowTitle;
        public string WindowTitle
        {
            get { return windowTitle; }
            set
            {
                if (windowTitle != value)
                {
                    windowTitle = value;
                    OnPropertyChanged("WindowTitle");
                }
            }
        }

        #endregion
        #region 实现类单例，共享

        /// <summary>
        /// Created at type initialization, which runs the constructor and its client-service calls.
        /// Every caller of GetInstance shares this one object and its subscription.
        /// </summary>
        private static NotifyMessageVM _Instance = new NotifyMessageVM();
        public static NotifyMessageVM GetInstance()
        {
            return _Instance;
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region 添加消息
        /// <summary>
        /// Appending moves the view to the new entry. With two entries, a third makes TotalCount 3
        /// and CurrIndex 2 and displays it. CurrIndex is set before switchMsg so that pageInfo
        /// reads the new position.
        /// </summary>
        public void AddMsg(NotificationInfo msg)
        {
            Notifications.Add(msg);

            TotalCount = Notifications.Count;
            CurrIndex = TotalCount - 1;

            WindowTitle = msg.WindowTitle;
            switchMsg(Notifications[CurrIndex]);
        }

        #endregion
        #region 清除所有消息
        /// <summary>
        /// Resets the position and empties both collections. TotalCount and the displayed text keep
        /// their last values until the next AddMsg overwrites them.
        /// </summary>
        public void ClearMsg()
        {
            CurrIndex = 0;
            NotTipColl.Clear();
            Notifications.Clear();
        }
        #endregion
        #region 切换消息
        /// <summary>
        /// Ignores out-of-range indexes, so a stale index after ClearMsg shows nothing instead of
        /// throwing.
        /// </summary>
        private void switchMsg(int index)
        {
            if (index < 0 || index >= Notifications.Count)
            {
                return;
            }

            switchMsg(Notifications[index]);
        }

        /// <summary>
        /// The page text built here depends on currIndex already pointing at this entry.
        /// </summary>
        private void switchMsg(NotificationInfo msg)
        {
            DateTime = msg.Datetime;
            Title = msg.Title;
            Numinfo = pageInfo();
            CurrMsg = msg.Msg;
            WindowTitle = msg.WindowTitle;
          
            this.CheckBoxTip = ResourceUtility.LoadString("strNoMoreWarn") + msg.Title;
        }
        #endregion
        #region 获取页码
        /// <summary>
        /// Shows no counter for zero or one notice. Otherwise, CurrIndex 2 with 5 entries gives
        /// "(3/  5)", counted from one.
        /// </summary>
        private string pageInfo()
        {
            if (Notifications.Count <= 1)
            {
                return string.Empty;
            }
            else
            {
                return string.Format("({0}/  {1})", currIndex + 1, Notifications.Count);
            }
        }
        #endregion


        #region 上一条

        public ICommand UpCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    #region
                    if (CurrIndex == 0) //已经是第一条
                    {
                        return;
                    }

                    CurrIndex--;
                       switchMsg(CurrIndex);

                    #endregion
                });
            }
        }

        #endregion
        #region 下一条
        public ICommand DownCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    #region
                    // With an empty list, Count - 1 is -1, so CurrIndex 0 already passes this
                    // check and the command does nothing.
                    if (CurrIndex >= Notifications.Count - 1)//已经是最后一条
                    {
                        return;
                    }

                    CurrIndex++;


                    switchMsg(CurrIndex);
                    #endregion
                }
                );
            }
        }
        #endregion
    }
}
