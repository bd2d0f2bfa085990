/*
 * Keeps a log for one location: AddLog writes each entry to the shared SELLAFENUserContext logger
 * and also puts it at the top of the bindable Logs collection on the UI thread, while AddBackLog
 * writes to the logger only. Logs and ShowLevel are stored through the base class's GetValue and
 * SetValue. The two commands either set ShowLevel from a level name or reset Logs to an empty
 * collection.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SELLAFEN
{
    public class Log : Region
    {
        #region 属性字段
        public string Location { get; private set; }
        public ICommand levelChangedCommand
        {
            // A new RelayCommand is built on every read of this property.
            get { return new RelayCommand<string>(OnlevelChanged); }
        }
        public ICommand ClearCommand { get { return new RelayCommand(OnClear); } }
        #endregion
        #region 构造函数
        public Log(string location)
        {
            this.Location = location;
            this.ShowLevel = HSLogLevel.Info;
            this.Logs = new ObservableCollection<LogItem>();
        }

        #endregion
        #region 事件
        private void OnlevelChanged(string c)
        {
            // Any value other than "Error" or "Warn", null included, falls back to Info.
            switch(c)
            {
                case "Error":
                    this.ShowLevel = HSLogLevel.Error;
                    break;
                case "Warn":
                    this.ShowLevel = HSLogLevel.Warn;
                    break;
                case "Info":
                    this.ShowLevel = HSLogLevel.Info;
                    break;
                default:
                    this.ShowLevel = HSLogLevel.Info;
                    break;
            }
        }
        private void OnClear()
        {
            // Assigns a new empty collection instead of clearing the old one; entries already
            // written to the shared logger stay there.
            this.Logs = new ObservableCollection<LogItem>();
        }

        #endregion
        #region 属性字段
        public ObservableCollection<LogItem> Logs
        {
            get { return GetValue(() => Logs); }
            set { SetValue(() => Logs, value); }
        }
        public HSLogLevel ShowLevel
        {
            get { return GetValue(() => ShowLevel); }
            set { SetValue(() => ShowLevel, value); }
        }

        #endregion
        #region 方法
        public void AddLog(string text, HSLogLevel level = HSLogLevel.Info)
        {
            SELLAFENUserContext.Logger.WriteLog(level, Location, text);

            // Invoke runs synchronously on the application dispatcher, so the caller waits until
            // the entry is inserted; it throws if there is no current WPF Application.
            System.Windows.Application.Current.Dispatcher.Invoke(
                new Action(() =>
                {
                    // Inserting at index 0 keeps the newest entry first.
                    Logs.Insert(0, new LogItem { LogTime = DateTime.Now, LogLevel = level, LogInfo = text });
                }));
        }
        public void AddBackLog(string text, HSLogLevel level = HSLogLevel.Info)
        {
            // Nothing is added to Logs, so the entry is never shown in the view.
            SELLAFENUserContext.Logger.WriteLog(level, Location, text);
        }
        #endregion


    }
}
