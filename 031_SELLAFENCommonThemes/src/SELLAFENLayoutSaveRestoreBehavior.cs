/*
 * Keeps a DevExpress GridControl's layout in an XML file, saving it whenever the grid loses focus
 * and restoring it on Loaded. The file path is XMLPath combined with the relative GRID_LAYOUT_DIR
 * folder, which resolves against the current directory. Path.Combine throws on null, so XMLPath
 * must be set before either event fires.
 */
using System.IO;
using System.Windows;
using System.Windows.Interactivity;
using DevExpress.Xpf.Grid;
using SELLAFEN.Common;
using GeneralConstant = SELLAFEN.Common.Themes.SELLAFENConstant;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    /// <summary>
    /// GridCotrol布局保存与恢复行为
    /// </summary>
    public class SELLAFENLayoutSaveRestoreBehavior : Behavior<GridControl>
    {
        public static readonly DependencyProperty XMLPathProperty = DependencyProperty.Register("XMLPath", typeof(string), typeof(SELLAFENLayoutSaveRestoreBehavior));

        public string XMLPath
        {
            get { return (string)GetValue(XMLPathProperty); }
            set { SetValue(XMLPathProperty, value); }
        }


        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += OnLoaded; ;
            // LostFocus is a bubbling routed event, so focus leaving any element inside the grid,
            // such as a cell editor, also triggers a save.
            AssociatedObject.LostFocus += OnLostFocus;
        }

        private void OnLostFocus(object o, RoutedEventArgs s)
        {
            if (!Directory.Exists(GeneralConstant.GRID_LAYOUT_DIR))
            {
                Directory.CreateDirectory(GeneralConstant.GRID_LAYOUT_DIR);
            }

            AssociatedObject.SaveLayoutToXml(Path.Combine(GeneralConstant.GRID_LAYOUT_DIR, XMLPath));
        }

        private void OnLoaded(object o, RoutedEventArgs s)
        {
            if (File.Exists(Path.Combine(GeneralConstant.GRID_LAYOUT_DIR, XMLPath)))
            {
                AssociatedObject.RestoreLayoutFromXml(Path.Combine(GeneralConstant.GRID_LAYOUT_DIR, XMLPath));
                // Unsubscribes only after a restore; while no file exists, each later Loaded event
                // checks again.
                AssociatedObject.Loaded -= OnLoaded;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.LostFocus -= OnLostFocus;
        }
    }
}
