/*
 * Serves as the base for dialog-backed settings editors. Its properties go through the inherited
 * GetValue/SetValue store and are marked JsonIgnore, so Newtonsoft serialization of the settings
 * skips them. The OK command runs OnOK, which saves and sets the dialog result only after
 * validation passes.
 */
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Windows.Input;

namespace SELLAFEN
{
    public abstract class Editor : Setting, IDialogResult, INotifyDataErrorInfoEx, IModify
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Editor()
            :base()
        {
            // Starts unmodified, so a freshly built editor reports no pending changes.
            IsModify = false;
        }

        /// <summary>
        /// 表示命令的执行结果
        /// </summary>
        [JsonIgnore]
        public Boolean? DialogResult
        {
            get { return GetValue(() => DialogResult); }
            set { SetValue(() => DialogResult, value); }
        }

        /// <summary>
        /// 表示是否有修改
        /// </summary>
        [JsonIgnore]
        public bool IsModify
        {
            get { return GetValue(() => IsModify); }
            set { SetValue(() => IsModify, value); }
        }

        /// <summary>
        /// Ok命令
        /// </summary>
        [JsonIgnore]
        public ICommand OKCommand
        {
            get
            {
                // Every read of the property creates a new RelayCommand wrapping OnOK.
                return new RelayCommand(OnOK);
            }
        }
       
        /// <summary>
        /// OnOk方法
        /// </summary>
        protected virtual void OnOK()
        {
            // When Validate fails, nothing is saved and DialogResult keeps its previous value.
            // Save runs before the result is set, so true is reported only after Save returns.
            if (Validate())
            {
                Save();
                DialogResult = true;
            }
        }
    }
}
