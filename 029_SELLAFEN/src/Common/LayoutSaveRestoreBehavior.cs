/*
 * Saves and restores a DevExpress GridControl's layout in an XML file named by XMLPath inside the
 * folder FileConfigPath.Path. On Loaded, the layout is restored if that file exists. On every
 * LostFocus, the layout is saved and the folder is created first if it is missing.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Interactivity;
using System.IO;

namespace SELLAFEN.Common
{
    public class LayoutSaveRestoreBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// File name, or relative path, combined with FileConfigPath.Path for both saving and
        /// restoring.
        /// </summary>
        public static readonly DependencyProperty XMLPathProperty =
            DependencyProperty.Register("XMLPath", typeof(string), typeof(LayoutSaveRestoreBehavior));

        public string XMLPath
        {
            get { return (string)GetValue(XMLPathProperty); }
            set { SetValue(XMLPathProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.LostFocus += LostFocus;
        }

        #region Private Methods
        void LostFocus(object sender, RoutedEventArgs e)
        {
            // The folder is created on demand, so the first save works on a fresh setup.
            if (!Directory.Exists(FileConfigPath.Path))
            {
                Directory.CreateDirectory(FileConfigPath.Path);
            }
            // LostFocus is a bubbling routed event, so focus leaving any cell or editor inside the
            // grid also saves the layout.
            AssociatedObject.SaveLayoutToXml(Path.Combine(FileConfigPath.Path, XMLPath));
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            if (File.Exists(Path.Combine(FileConfigPath.Path, XMLPath)))
            {
                AssociatedObject.RestoreLayoutFromXml(Path.Combine(FileConfigPath.Path, XMLPath));

                // The handler is removed only after a successful restore; if no file exists yet,
                // each later Loaded checks again.
                AssociatedObject.Loaded -= AssociatedObject_Loaded;
            }
        }
        #endregion

        #region  Protected base methods

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.LostFocus -= LostFocus;
        }
        #endregion
    }
}
