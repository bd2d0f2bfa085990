/*
 * Hosts three statistics views (IV, ex-data and option data) and keeps them all showing the same
 * option name. On first load, Init fills Breads with the names from SELLAFENOptionHelper and
 * selects the first one. That selection triggers OnSelectedBreadChanged, which passes the name to
 * each view's Init through LoadOption. When the plugin closes, all three views are disposed.
 * Exceptions from loading, switching and exporting are caught and shown in a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using SELLAFEN.Common;
using System.Threading.Tasks;
using SELLAFEN.OptionBase;
namespace SELLAFEN.OptionAnalysisControl
{
    /// <summary>
    /// 彆萸賹栖淕僅
    /// </summary>
    ///<remarks>
    ///汜傖匽
    ///</remarks>
    ///<full>SELLAFEN.OptionAnalysisControl.OptionStatisticsDataRegion</full>
    public class OptionStatisticsDataRegion : HSUCF.WPF.Core.PluginBase
    {
        #region public 揭燴
        public OptionStatisticsIVRegion IVStatisticsRegion
        {
            get { return (OptionStatisticsIVRegion)GetValue(IVStatisticsRegionProperty); }
            set { SetValue(IVStatisticsRegionProperty, value); }
        }
        /// <summary>
        /// The metadata default is a single instance built when the class is first used, and every
        /// control that does not set its own value sees that same instance; the constructor
        /// replaces it with a fresh one.
        /// </summary>
        public static readonly DependencyProperty IVStatisticsRegionProperty =
            DependencyProperty.Register("IVStatisticsRegion", typeof(OptionStatisticsIVRegion), typeof(OptionStatisticsDataRegion), new PropertyMetadata(new OptionStatisticsIVRegion()));
        public OptionStatisticsExDataRegion ExDataRegion
        {
            get { return (OptionStatisticsExDataRegion)GetValue(ExDataRegionProperty); }
            set { SetValue(ExDataRegionProperty, value); }
        }
        public static readonly DependencyProperty ExDataRegionProperty =
            DependencyProperty.Register("ExDataRegion", typeof(OptionStatisticsExDataRegion), typeof(OptionStatisticsDataRegion), new PropertyMetadata(new OptionStatisticsExDataRegion()));

        public OptionStatisticsOptionData StatisticsReiong
        {
            get { return (OptionStatisticsOptionData)GetValue(StatisticsReiongProperty); }
            set { SetValue(StatisticsReiongProperty, value); }
        }
        public static readonly DependencyProperty StatisticsReiongProperty =
            DependencyProperty.Register("StatisticsReiong", typeof(OptionStatisticsOptionData), typeof(OptionStatisticsDataRegion), new PropertyMetadata(new OptionStatisticsOptionData()));

        /// <summary>
        /// The list of option names offered for selection; it stays null until Init runs.
        /// </summary>
        public ObservableCollection<string> Breads
        {
            get { return (ObservableCollection<string>)GetValue(BreadsProperty); }
            set { SetValue(BreadsProperty, value); }
        }
        public static readonly DependencyProperty BreadsProperty =
            DependencyProperty.Register("Breads", typeof(ObservableCollection<string>), typeof(OptionStatisticsDataRegion), new PropertyMetadata(null));

        /// <summary>
        /// 堍跡寀葩徟
        /// </summary>
        /// <remarks>
        /// 堍跡寀葩徟
        /// </remarks>
        public string SelectedBread
        {
            get { return (string)GetValue(SelectedBreadProperty); }
            set { SetValue(SelectedBreadProperty, value); }
        }
        /// <summary>
        /// No default value is given, so SelectedBread starts as null; the callback runs only when
        /// the value changes.
        /// </summary>
        public static readonly DependencyProperty SelectedBreadProperty =
            DependencyProperty.Register("SelectedBread", typeof(string), typeof(OptionStatisticsDataRegion), new PropertyMetadata(new PropertyChangedCallback(OnSelectedBreadChanged)));
        #endregion
        #region 祥堤
        static OptionStatisticsDataRegion()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionStatisticsDataRegion), new FrameworkPropertyMetadata(typeof(OptionStatisticsDataRegion)));
        }
        public OptionStatisticsDataRegion()
        {
            // This gives the instance its own views instead of the metadata defaults.
            this.StatisticsReiong = new OptionStatisticsOptionData();
            this.IVStatisticsRegion = new OptionStatisticsIVRegion();
            this.ExDataRegion = new OptionStatisticsExDataRegion();
            Loaded += OnLoaded;
            PluginTitle = "晤啣芞揭燴統杅";
            PluginClosed += OnPluginClosed;
        }
        /// <summary>
        /// The three views are disposed in order inside one try block, so an exception from one
        /// skips the views after it, and the exception is discarded.
        /// </summary>
        private void DisposeRegions()
        {
            try
            {
                StatisticsReiong?.Dispose();
                ExDataRegion?.Dispose();
                IVStatisticsRegion?.Dispose();
            }
            catch
            {
            }
        }
        private void OnPluginClosed(object e, EventArgs o)
        {
            // Unsubscribing first means a second close event cannot dispose the views again.
            PluginClosed -= OnPluginClosed;
            DisposeRegions();
        }
        private void OnLoaded(object e, RoutedEventArgs o)
        {
            // Unsubscribing before Init makes the setup run only once, even if the control is
            // unloaded and loaded again.
            Loaded -= OnLoaded;
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                MessageBox.Show(SELLAFEN.Common.ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "壘厴Exsource笭啼(2)"));

            }
            // The title is set again whether or not Init threw.
            PluginTitle = "晤啣芞揭燴統杅";
        }
        public void Init()
        {
            // Replacing the collection rather than clearing it gives each Init call a fresh list.
            // With an empty option list, FirstOrDefault yields null, so SelectedBread only changes
            // if it held a name before.
            Breads = new ObservableCollection<string>();
            foreach (var k in SELLAFENOptionHelper.Instance.GetOptionInfos())
            {
                Breads.Add(k.Name);
            }
            // If the first name equals the current selection, no change is raised and the views
            // are not reloaded. For example, a second Init call that again puts the same option
            // first leaves them as they are.
            SelectedBread = Breads.FirstOrDefault();
        }
        #endregion
        #region 滖呾
        private static void OnSelectedBreadChanged(DependencyObject e, DependencyPropertyChangedEventArgs o)
        {
            try
            {
                // NewValue and OldValue are compared as objects, so this is a reference check on
                // the two strings.
                if (o.NewValue != o.OldValue)
                {
                    // The property is registered on this class, so the sender is this control or a
                    // subclass of it.
                    var tmp = e as OptionStatisticsDataRegion;
                    tmp.LoadOption(o.NewValue as string);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(err, "邀蚚隅遙"));
            }
        }
        /// <summary>
        /// The same name is passed to all three views in a fixed order; if one Init throws, the
        /// views after it keep their old option.
        /// </summary>
        private void LoadOption(string e)
        {
            IVStatisticsRegion.Init(e);
            ExDataRegion.Init(e);
            StatisticsReiong.Init(e);
        }
        public ICommand ExportCommand
        {
            get
            {
                // Each read of the property builds a new command object around ExecuteExport.
                return new HSUCF.WPF.Core.RelayCommand(ExecuteExport);
            }
        }
        private void ShowExportDialog()
        {
            var tmp = new Microsoft.Win32.SaveFileDialog();
            tmp.Filter = "赻楷珨苤恅麼(*.xlsx)|*.xlsx";

            // ShowDialog returns a nullable bool, so comparing with true treats both cancel and
            // null as no choice.
            if (tmp.ShowDialog() == true)
            {
                var path = tmp.FileName;
                Export(path);
            }
        }
        private void Export(string e)
        {
            Task.Factory.StartNew(() => { });
        }
        private void ExecuteExport()
        {
            try
            {
                ShowExportDialog();
            }
            catch (Exception er)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(er, "邀蚚隅遙"));
            }
        }
        #endregion
    }
}
