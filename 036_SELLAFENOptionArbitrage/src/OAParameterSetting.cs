/*
 * Holds auto-stop settings edited in a dialog: whether to stop automatically, after how many
 * minutes, and a confirmation flag, all kept through the Editor base's GetValue/SetValue. Validate
 * raises StopMinutes to at least MinStopMinutes. Clone copies the settings and container into a
 * separate instance. Save needs the container to be a QCControl, writes the object as JSON under
 * that account's root path, then logs success.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using HSUCF.WPF.Core;
using Newtonsoft.Json;

namespace SELLAFEN.OptionArbitrage
{
    public class OAParameterSetting : Editor, ICloneable
    {
        public bool IsAutoStop
        {
            get { return GetValue<bool>(() => IsAutoStop); }
            set { SetValue<bool>(() => IsAutoStop, value); }
        }

        public int StopMinutes
        {
            get { return GetValue<int>(() => StopMinutes); }
            set { SetValue<int>(() => StopMinutes, value); }
        }

        public int MinStopMinutes
        {
            get { return GetValue<int>(() => MinStopMinutes); }
            set { SetValue<int>(() => MinStopMinutes, value); }
        }

        public bool IsConfirmed
        {
            get { return GetValue<bool>(() => IsConfirmed); }
            set { SetValue<bool>(() => IsConfirmed, value); }
        }
        public OAParameterSetting()
        {
            MinStopMinutes = 1;
            IsAutoStop = false;
            IsConfirmed = false;
            // Set after MinStopMinutes so the stop time starts at the minimum of 1.
            StopMinutes = MinStopMinutes;
        }

        /// <summary>
        /// Kept out of the saved JSON, so only the setting values are written.
        /// </summary>
        [JsonIgnore]
        public ICommand CancelCommand
        {
            get
            {
                // Each read builds a new command, which only sets DialogResult to false.
                return new RelayCommand(() =>
                {
                    DialogResult = false;
                });
            }
        }

        public object Clone()
        {
            // MinStopMinutes is not copied; the clone keeps the constructor's 1.
            return new OAParameterSetting()
            {
                IsAutoStop = this.IsAutoStop,
                StopMinutes = this.StopMinutes,
                IsConfirmed = this.IsConfirmed,
                Container = this.Container,
            };
        }

        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }

        public override bool Validate()
        {
            // StopMinutes 0 with minimum 1 becomes 1, while 5 stays 5; validation never fails.
            this.StopMinutes = this.StopMinutes > this.MinStopMinutes ? this.StopMinutes : this.MinStopMinutes;
           
            return true;
        }

        private string GetAccountName()
        {
            string accountName = "";
            QCControl qcContainer = (QCControl)Container;
            // With no OptionGroup account the name stays empty and GetRootPath receives it as is.
            if (qcContainer.GetAccount(OptionGroupAccountType.OptionGroup)!=null)
                accountName = qcContainer.GetAccount(OptionGroupAccountType.OptionGroup).AccountID;
            return accountName;
        }


        public override void Save()
        {
            string accountName = GetAccountName();
            // The file name is fixed, so each account folder holds one settings file.
            string path = Path.Combine(((QCControl)Container).GetRootPath(accountName), "OARatioParameterSetting.json");
            JsonHelper.Save<OAParameterSetting>(this, path);
            ((QCControl)Container).LogRegion.AddLog(Lang.LanguageResource.Saved_successfully, HSLogLevel.Notify);
        }
    }
}
