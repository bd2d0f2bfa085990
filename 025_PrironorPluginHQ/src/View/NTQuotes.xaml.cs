/*
 * Shows option quote tabs and lets the user choose which columns of the custom quote grid
 * TOptionQuoteCustom are visible. The constructor first builds a map from column header text to a
 * show flag: built-in defaults, then overrides from an XML file if one exists. It applies that map
 * to the grid's columns, then creates and binds the view model. Tab buttons set the view model's
 * quote index and switch the tab control. Once the grid loads, a header context menu opens a
 * settings dialog; confirmed choices update the map, are reapplied to the columns and are saved to
 * the same XML file.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Public;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.IO;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// NTQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class NTQuotes : UserControl
    {
        /// <summary>
        /// Created in the constructor after column setup; the tab handlers write TQuoteIndex into
        /// it.
        /// </summary>
        private NTQuotesVm vm = null;
        
        #region NTCustomConfigFile

        /// <summary>
        /// Relative path, so File.Exists and the XML load and save resolve it against the process's
        /// current directory.
        /// </summary>
        string NTCustomConfigFile = "Config/User/NTCustomConfigFile.xml";
        /// <summary>
        /// Keyed by header text; a column whose header has no entry stays visible. The dictionary's
        /// enumeration order supplies the DisplayIndex values passed to the settings dialog.
        /// </summary>
        Dictionary<string, bool> CustomColumns = new Dictionary<string, bool>();
        public NTQuotes()
        {
            // InitializeComponent must run first so that TOptionQuoteCustom and its columns exist
            // when visibility is applied.
            InitializeComponent();
            this.LoadColumnsDict();
            this.InitColumnVisibility();           
            this.vm = new NTQuotesVm();
            this.DataContext = vm;            
        }

        /// <summary>
        /// Each tab handler pairs a TQuoteIndex value with a tab position, for example INDEX_RISK
        /// with tab 2, so the two must be changed together.
        /// </summary>
        private void TQPage1_OnClick(object sender, RoutedEventArgs e)
        {
            vm.TQuoteIndex = TQuoteIndex.INDEX_QUOTE;
            tbControl.SelectedIndex = 0;
        }
        private void TQPage2_OnClick(object sender, RoutedEventArgs e)
        {
            vm.TQuoteIndex = TQuoteIndex.INDEX_INDEX;
            tbControl.SelectedIndex = 1;
        }
        private void TQPage3_OnClick(object sender, RoutedEventArgs e)
        {
            this.vm.TQuoteIndex = TQuoteIndex.INDEX_RISK;
            tbControl.SelectedIndex = 2;
        }
        private void TQPage4_OnClick(object sender, RoutedEventArgs e)
        {
            this.vm.TQuoteIndex = TQuoteIndex.INDEX_INFO;
            tbControl.SelectedIndex = 3;
        }
        private void TQPage5_OnClick(object sender, RoutedEventArgs e)
        {
            this.vm.TQuoteIndex = TQuoteIndex.INDEX_CUSTOM;
            tbControl.SelectedIndex = 4;

        }

        private void Month_OnClick(object sender, RoutedEventArgs e)
        {
        }
        private void configSet_Click(object sender, RoutedEventArgs e)
        {
            PBoxContext.ShowRiskConfigWnd();
        }
        #endregion
        #region 定制表格
        /// <summary>
        /// Defaults are written first, so the file only overwrites the keys it names. A file
        /// listing just "Delta" hidden keeps every other default.
        /// </summary>
        private void LoadColumnsDict()
        {
            InitColumnsDictFirst();
            if (File.Exists(NTCustomConfigFile))
            {
                this.InitColumnsDictFromFile();
            }
        }
        private void InitColumnsDictFromFile()
        {
            // A null or empty result leaves the defaults untouched.
            List<ColumnInfo> columnInfos = Util.XmlSerializerLoad<List<ColumnInfo>>(NTCustomConfigFile);
            if (columnInfos != null && columnInfos.Count > 0)
            {
                foreach (ColumnInfo columnInfo in columnInfos)
                {
                    // Indexer assignment, so a duplicate name in the file means the last entry
                    // wins, and unknown names are added.
                    CustomColumns[columnInfo.ColumnName] = columnInfo.IsShow;
                }
            }
        }

        private void InitColumnsDictFirst()
        {
            // Most keys are localized resource strings so that they match the grid's headers in
            // the current language; an entry matching no header has no effect.
            CustomColumns[ResourceUtility.LoadString("strContractUnit")] = false;
            CustomColumns[ResourceUtility.LoadString("strWayExercising")] = false;
            CustomColumns[ResourceUtility.LoadString("strExeEndDate")] = false;
            CustomColumns[ResourceUtility.LoadString("strExeDate")] = true;
            CustomColumns[ResourceUtility.LoadString("strTitleCode")] = false;
            CustomColumns[ResourceUtility.LoadString("strTradeStatus")] = true;
            CustomColumns[ResourceUtility.LoadString("strEstimatedMargin")] = false;
            // The Greek-letter column names are used as literal text rather than resource strings.
            CustomColumns["Vega"] = false;
            CustomColumns["Theta"] = false;
            CustomColumns["Rho"] = false;
            CustomColumns["Gamma"] = true;
            CustomColumns["Delta"] = true;
            CustomColumns[ResourceUtility.LoadString("strHQTimeValue")] = true;
            CustomColumns[ResourceUtility.LoadString("strHQIntrinsicValue")] = false;
            CustomColumns[ResourceUtility.LoadString("strImpliedVolatility")] = true;
            CustomColumns[ResourceUtility.LoadString("strRealLever")] = true;
            CustomColumns[ResourceUtility.LoadString("strLever")] = false;
            CustomColumns[ResourceUtility.LoadString("strPremiumPercent")] = false;
            CustomColumns[ResourceUtility.LoadString("strTotalAmount")] = false;
            CustomColumns[ResourceUtility.LoadString("strHQOpenInterest")] = false;
            CustomColumns[ResourceUtility.LoadString("strHQAskVol")] = false;
            CustomColumns[ResourceUtility.LoadString("strHQAsk")] = false;
            CustomColumns[ResourceUtility.LoadString("strHQBid")] = false;
            CustomColumns[ResourceUtility.LoadString("strHQBidVol")] = false;
            CustomColumns[ResourceUtility.LoadString("strChange")] = true;
            CustomColumns[ResourceUtility.LoadString("strHQChangePercent")] = false;
            CustomColumns[ResourceUtility.LoadString("strLatestPrice")] = true;
            CustomColumns[ResourceUtility.LoadString("strPositionInfo")] = false;
        }
        /// <summary>
        /// Each column's Header is converted with ToString, so every column needs a non-null
        /// header.
        /// </summary>
        private void InitColumnVisibility()
        {
            if(TOptionQuoteCustom.Columns.Count > 0)
            {
                foreach( DataGridColumn col in TOptionQuoteCustom.Columns)
                {
                    bool isShow = true;
                    string header = col.Header.ToString();
                    if(CustomColumns.ContainsKey(header))
                    {
                        isShow = CustomColumns[header];
                    }                   
                    col.Visibility = isShow ? Visibility.Visible : Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// The header presenter is found by its template part name and exists only after the
        /// template is applied, so this runs from Loaded; if it is not found, no menu is attached.
        /// </summary>
        private void InitColumnContextMenu()
        {
            DataGridColumnHeadersPresenter headerPresenter = TreeHelper.FindChild<DataGridColumnHeadersPresenter>(TOptionQuoteCustom, "PART_ColumnHeadersPresenter");
            if (headerPresenter != null)
            {

                HsContextMenu contextMenu = new HsContextMenu();
                contextMenu.Style = (Style)Application.Current.Resources["CustomComtextMenu"];
                contextMenu.FontFamily = new FontFamily("Microsoft YaHei UI");
                headerPresenter.ContextMenu = contextMenu;
                MenuItem menuItem = new MenuItem();
                menuItem.FontSize = 12;
                menuItem.Name = "cutomColumn";
                menuItem.Header = ResourceUtility.LoadString("strColumnSetting");
                menuItem.Click -= this.ColumnHeaderContextClicked;
                menuItem.Click += this.ColumnHeaderContextClicked;
                contextMenu.Items.Add(menuItem);
            }
        }
        /// <summary>
        /// Loaded can fire again if the control re-enters the visual tree, and each time the header
        /// gets a fresh context menu.
        /// </summary>
        private void TOptionQuoteCustom_Loaded(object sender, RoutedEventArgs e)
        {
            this.InitColumnContextMenu();
        }
        /// <summary>
        /// Copies the current map into ColumnInfo items numbered 0, 1, 2 and so on, and hands them
        /// to the dialog.
        /// </summary>
        private void ColumnHeaderContextClicked(object sender, RoutedEventArgs e)
        {
            List<ColumnInfo> columnInfos = new List<ColumnInfo>();
            int displayIndex = 0;
            foreach(var item in this.CustomColumns)
            {
                columnInfos.Add(new ColumnInfo() { ColumnName = item.Key, IsShow = item.Value, DisplayIndex = displayIndex++ });
            }
            NTQuotesColumnSettingView columnSettingView = new NTQuotesColumnSettingView(columnInfos);
            columnSettingView.Owner = PBoxContext.MainWindow;
            bool? isConfirm = columnSettingView.ShowDialog();
            // Changes are applied only when the dialog returns true; false leaves the map and the
            // file unchanged.
            if (isConfirm.Value)
            {
                List<ColumnInfo> columns = columnSettingView.ColumnInfos;
                foreach(ColumnInfo col in columns)
                {
                    // Only names returned by the dialog are updated; other entries keep their
                    // values.
                    CustomColumns[col.ColumnName] = col.IsShow;
                }
                this.InitColumnVisibility();
                // Saves the dialog's list, which is the data InitColumnsDictFromFile reads back on
                // the next construction.
                Util.XmlSerializerSave<List<ColumnInfo>>(NTCustomConfigFile, columns);
            }
        }
        #endregion
    }
}
