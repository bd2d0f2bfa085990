/*
 * Bindable message record with a type key, title, body and a flag for showing the "don't show
 * again" option. Title, Msg and ShowNotTip raise PropertyChanged only when the value actually
 * changes.
 */
using System.ComponentModel;

namespace Prironor.CustomControls.Dialog
{
    public  class NotificationPrompt : INotifyPropertyChanged
    {
        #region 属性
        private string title;
        private string msg;
        private bool showNotTip;
        #endregion

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// The constructor goes through the setters, but no handler can be attached yet, so no
        /// events are raised here.
        /// </summary>
        public NotificationPrompt(string type,string title, string msg, bool showNtTip)
        {
            Type = type;
            Title = title;
            Msg = msg;
            ShowNotTip = showNtTip;
        }

        /// <summary>
        /// Plain auto-property, so bindings are not notified when Type changes.
        /// </summary>
        public string Type
        {
            get;
            set;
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
}
