/*
 * Manages a list of option portfolios behind add, modify and delete commands, each of which opens
 * a modal dialog or confirmation box before changing the shared Portfolios collection and the
 * current Portfolio selection. Add and modify both reject a name already used by another
 * portfolio. Add stores the new portfolio in the list and makes it the selection, while delete
 * moves the selection to the first remaining entry. OnOK closes the editor with a true result only
 * when Validate passes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using App.Dialogs;
using SELLAFEN.OptionTOfferManger.Themes;
using HSUCF.WPF.Core;
using Newtonsoft.Json;

namespace SELLAFEN.OptionTOfferManger
{
    /// <summary>
    /// 设置界面
    /// </summary>
    public class OptionTOfferSettingRegion : Editor
    {
        /// <summary>
        /// 市场组数据
        /// </summary>
        public ObservableCollection<OptionTPortfolio> Portfolios
        {
            get { return GetValue(() => Portfolios); }
            set { SetValue(() => Portfolios, value); }
        }

        /// <summary>
        /// 当前被操作的组
        /// </summary>
        [JsonIgnore]
        public OptionTPortfolio Portfolio
        {
            get { return GetValue(() => Portfolio); }
            set { SetValue(() => Portfolio, value); }
        }

        /// <summary>
        /// 新增命令
        /// </summary>
        [JsonIgnore]
        public ICommand AddCommand
        {
            // Each read of the property builds a new RelayCommand instance.
            get { return new RelayCommand(OnAddPortfolio); }
        }

        /// <summary>
        /// 修改命令
        /// </summary>
        public ICommand ModifyCommand
        {
            get { return new RelayCommand<OptionTPortfolio>(OnModifyPortfolio); }
        }

        /// <summary>
        /// 删除命令
        /// </summary>
        [JsonIgnore]
        public ICommand DeleteCommand
        {
            get { return new RelayCommand<OptionTPortfolio>(OnRemovePortfolio); }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public OptionTOfferSettingRegion()
        {
            // Both are set here so Portfolios and Portfolio are non-null before any command runs.
            Portfolios = new ObservableCollection<OptionTPortfolio>();
            Portfolio = new OptionTPortfolio();
        }

        /// <summary>
        /// 添加市场组
        /// </summary>
        public void OnAddPortfolio()
        {
            // The ExpandoObject carries window settings by name to WindowHelper.ShowDialog, which
            // shows the dialog with the given template key.
            dynamic options = new System.Dynamic.ExpandoObject();
            options.ResizeMode = ResizeMode.NoResize;
            options.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            options.Title = "新增组合";
            options.MinHeight = 150;
            options.MinWidth = 300;
            options.WindowStyle = WindowStyle.SingleBorderWindow;
            
            var region = new PortfolioEditorDialog();

            //开启弹窗
            var isOk = WindowHelper.ShowDialog(typeof (Window),region,
                OptionTOfferMangerThemeKeys.OptionTOffePortfolioDetailEditorTemplateKey, options);
            // Only an explicit true result goes on, so closing or cancelling the dialog adds
            // nothing.
            if (isOk == true)
            {
                // The name is cleaned before the duplicate check, so the check uses the stored
                // form; for example "Group--------------------" becomes "Group".
                region.Name = BackNumber(region.Name);
                var portfolio = new OptionTPortfolio
                {
                    Name = region.Name
                };
                
                // InitParam runs before the first left monitor is selected; FirstOrDefault leaves
                // the selection null when LeftMonitors is empty.
                portfolio.InitParam();
                portfolio.LeftSelectedMonitor = portfolio.LeftMonitors.FirstOrDefault();
                portfolio.Owner = this;
                
                
                //判断是否重名
                foreach (var m in Portfolios)
                {
                    // The comparison is exact and case-sensitive, and returning here leaves
                    // Portfolios and Portfolio unchanged.
                    if (m.Name == region.Name)
                    {
                        MessageBox.Show("重名!");
                        return;
                    }
                }

                Portfolios.Add(portfolio);
                Portfolio = portfolio;
            }
        }

        /// <summary>
        /// 修改市场组
        /// </summary>
        /// <param name="marketSubjects"></param>
        public void OnModifyPortfolio(OptionTPortfolio marketSubjects)
        {
            // Nothing opens for a null portfolio or for one with no monitors on either side.
            if (marketSubjects == null
                || (marketSubjects.LeftMonitors.Count == 0 && marketSubjects.RightMonitors.Count == 0))
            {
                return;
            }

            dynamic options = new System.Dynamic.ExpandoObject();
            options.ResizeMode = ResizeMode.NoResize;
            options.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            options.Title = "修改组合";
            options.MinHeight = 150;
            options.MinWidth = 300;
            options.WindowStyle = WindowStyle.SingleBorderWindow;

            var region = new PortfolioEditorDialog();
            // Unlike the add path, the dialog gets this editor's Container, is flagged as a
            // modify, and starts with the current name.
            region.SetContainer(Container);
            region.IsModify = true;
            region.Name = marketSubjects.Name;
            var isOk = WindowHelper.ShowDialog(typeof(Window), region,
                OptionTOfferMangerThemeKeys.OptionTOffePortfolioDetailEditorTemplateKey, options);
            if (isOk == true)
            {
                //判断是否重名
                foreach (var m in Portfolios)
                {
                    // The portfolio being edited is skipped by matching both Name and Id, so
                    // saving it under its own name passes while another entry with the new name is
                    // rejected.
                    if (m.Name == marketSubjects.Name && m.Id == marketSubjects.Id) continue;
                    if (m.Name == region.Name)
                    {
                        MessageBox.Show("重名!", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                // The rename is applied only after the whole list has been checked.
                marketSubjects.Name = region.Name;
            }
        }

        /// <summary>
        /// 删除市场组
        /// </summary>
        /// <param name="marketSubjects"></param>
        public void OnRemovePortfolio(OptionTPortfolio marketSubjects)
        {
            if (marketSubjects == null)
            {
               
                return;
            }
            var result = MessageBox.Show("确定要删除?", "提示", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result == MessageBoxResult.Yes)
            {
                Portfolios.Remove(marketSubjects);
                // The selection moves to the first remaining portfolio, or becomes null when the
                // list is now empty.
                Portfolio = Portfolios.FirstOrDefault();
            }
        }

        private string BackNumber(string a)
        {
            // Removes every run of exactly twenty hyphens from the name and keeps all other
            // characters.
            return a.Replace("--------------------", "");
        }

        #region 事件
        protected override void OnOK()
        {
            try
            {
                // DialogResult is set to true only when Validate passes; an exception shows an
                // error box and leaves DialogResult unset.
                if(Validate())
                    DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("设置出错",
                    "警告!"
                        , 
                        MessageBoxButton.OK, 
                        MessageBoxImage.Error);
            }
        }

        public override bool Validate()
        {
            // Every setting is accepted here, so OnOK closes with a true result unless an
            // exception occurs.
            return true;
        }
        #endregion
    }
}
