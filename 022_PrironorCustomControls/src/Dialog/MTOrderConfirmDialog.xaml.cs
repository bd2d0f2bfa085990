/*
 * Modal confirmation window with a message, an optional warning line and an optional editable
 * parameter. ShowModal blocks until the window closes and reports whether OK was pressed. Both
 * buttons record the "don't prompt again" checkbox into promptAgain. Only OK copies the edited
 * text back into the supplied UserParam.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.Dialog
{
    public partial class MTOrderConfirmDialog : HsWindow
    {
        /// <summary>
        /// Becomes false only if the checkbox was ticked when a button closed the window. It stays
        /// true if the window is closed any other way.
        /// </summary>
        public bool promptAgain;

        public bool okClick;

        private UserParam userParam;

        public MTOrderConfirmDialog(String title, String content, String warning = "")
        {
            InitializeComponent();

            userParam = null;
            this.Owner = Prironor.Common.Public.PBoxContext.MainWindow; ;
            this.okBtn.Focus();
            this.Title = title;
            contextInfo.Content = content;
            this.promptAgain = true;
            this.okClick = false;

            // A null or empty warning collapses the warning line so it takes no space.
            if (string.IsNullOrEmpty(warning))
            {
                this.warnInfo.Visibility = Visibility.Collapsed;

            }
            else
            {
                this.warnInfo.Visibility = Visibility.Visible;
                this.warnInfo.Content = warning;
            }
        }

        /// <summary>
        /// Chains with an empty warning, so this form never shows the warning line. A null param
        /// leaves the parameter box at its XAML visibility.
        /// </summary>
        public MTOrderConfirmDialog(String title, String content, UserParam param)
            : this(title, content,string.Empty)
        {
            userParam = param;
            if (param != null)
            {
                this.tbUserParam.Visibility = Visibility.Visible;
                this.tbUserParam.LabelContent = param.ParamName + ":";
                this.tbUserParam.Text = param.ParamValue;
            }
        }

        /// <summary>
        ///  更改对话框的值
        /// </summary>
        public void SetValue(string paramName, string paramVal)
        {
            if (userParam != null)
            {
                this.tbUserParam.Text = paramVal;
            }
        }

        /// <summary>
        /// Returns false when the window closes without the OK button, since the constructor starts
        /// okClick at false.
        /// </summary>
        public bool ShowModal()
        {
            this.ShowDialog();
            return okClick;
        }

        #region button click
        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            this.okClick = true;
            bool? isChecked = noPromptAgain.IsChecked;
            if (isChecked == true)
            {
                this.promptAgain = false;
            }
            else
            {
                this.promptAgain = true;
            }

            // The caller's UserParam object is updated in place, and only on OK.
            if (userParam != null)
            {
                userParam.ParamValue = tbUserParam.Text;
            }

            this.Close();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            this.okClick = false;
            bool? isChecked = noPromptAgain.IsChecked;
            if (isChecked == true)
            {
                this.promptAgain = false;
            }
            else
            {
                this.promptAgain = true;
            }
            this.Close();
        }
        #endregion
    }
}
