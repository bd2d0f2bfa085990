/*
 * Backs a settings editor that holds a list of option portfolios and one selected portfolio. It
 * opens modal dialogs through WindowHelper to add or rename portfolios, asks for confirmation
 * before deleting one, and validates every portfolio's interval items when OK is pressed. Only
 * Portfolios is serialized; the selection, the subject name and the commands are marked
 * JsonIgnore. Add and modify both hand the shared Portfolios list to a PortfolioEditor, and this
 * class applies its own changes only when that dialog returns true. Validate also writes each
 * portfolio's overall start and end dates from its items, so it changes state as well as checking
 * it.
 */
using SELLAFEN.HistoryImpliedVolatilityCorrelation.Themes;
using HistoryImpliedVolatilityCorrelation.Editors;
using HSUCF.WPF.Controls;
using System;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using HSUCF.WPF.Core;
using System.Collections.Generic;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class HistoryImpliedVolatilityCorrelationSetting : Editor
    {
        public HistoryImpliedVolatilityCorrelationSetting() : base()
        {
            Portfolios = new ObservableCollection<OptionTPortfolio>();
        }

        public ObservableCollection<OptionTPortfolio> Portfolios
        {
            get { return GetValue(() => Portfolios); }
            set { SetValue(() => Portfolios, value); }
        }

        [JsonIgnore]
        public OptionTPortfolio Portfolio
        {
            get { return GetValue(() => Portfolio); }
            set { SetValue(() => Portfolio, value); }
        }

        [JsonIgnore]
        public string CurSubjectName
        {
            get { return GetValue(() => CurSubjectName); }
            set { SetValue(() => CurSubjectName, value); }
        }

        [JsonIgnore]
        public ICommand AddCommand
        {
            // Each read of these command properties builds a new RelayCommand instance.
            get { return new RelayCommand(() => OnAddPortfolio()); }
        }

        [JsonIgnore]
        public ICommand ModifyCommand
        {
            get { return new RelayCommand<OptionTPortfolio>((ms) => OnModifyPortfolio(ms)); }
        }

        [JsonIgnore]
        public ICommand DeleteCommand
        {
            get { return new RelayCommand<OptionTPortfolio>((ms) => OnRemovePortfolio(ms)); }
        }

        [JsonIgnore]
        public ICommand TTTAddCommand
        {
            get { return new RelayCommand(OnTTTAdd); }
        }

        public void OnTTTAdd()
        {
            // Passes the add request to the selected portfolio's OnAdd, and does nothing when no
            // portfolio is selected.
            if (Portfolio == null) return;
            Portfolio.OnAdd();
        }

        public void OnAddPortfolio()
        {
            dynamic setting = new ExpandoObject();
            setting.ResizeMode = ResizeMode.NoResize;
            setting.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            setting.Title = "新建方案";
            setting.Width = 150;
            setting.Height = 300;
            setting.WindowStyle = WindowStyle.SingleBorderWindow;
            var param = new PortfolioEditor();
            param.Portfolios = Portfolios;
            param.Portfolio = Portfolio;
            // The editor gets the current list and selection in new mode; the portfolio itself is
            // only created after the dialog returns true.
            param.SetIsNew(true);

            if (WindowHelper.ShowDialog(typeof(Window), param, HistoryImpliedVolatilityCorrelationThemeKeys.HistImplVolPortfolioDetailEditorTemplateKey, setting) == true)
            {
                var ms = new OptionTPortfolio();
                ms.Name = param.Name;
                // The new portfolio takes the name entered in the editor and this setting as its
                // Owner, is appended to the list and becomes the selection.
                ms.Owner = this;
                Portfolios.Add(ms);
                // Portfolio passes through a throwaway instance before it is set to ms; the end
                // state is ms selected.
                Portfolio = new OptionTPortfolio();
                Portfolio = ms;
            }
        }

        public void OnModifyPortfolio(OptionTPortfolio marketSubjects)
        {
            if (marketSubjects == null) return;

            dynamic setting = new ExpandoObject();
            setting.ResizeMode = ResizeMode.NoResize;
            setting.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            setting.Title = "编辑方案";
            setting.Width = 150;
            setting.Height = 300;
            setting.WindowStyle = WindowStyle.SingleBorderWindow;
            var param = new PortfolioEditor();
            ((Region)param).SetContainer(Container);
            param.IsModify = true;
            param.Name = marketSubjects.Name;
            param.Portfolios = Portfolios;
            param.Portfolio = marketSubjects;
            param.SetIsNew(false);

            if (WindowHelper.ShowDialog(typeof(Window), param, HistoryImpliedVolatilityCorrelationThemeKeys.HistImplVolPortfolioDetailEditorTemplateKey, setting) == true)
            {
                // The new name is written to the marketSubjects argument passed to this method.
                marketSubjects.Name = param.Name;
            }
        }

        public void OnRemovePortfolio(OptionTPortfolio marketSubjects)
        {
            if (marketSubjects == null) return;

            var msgResult = HsMessageBox.Show("确定要删除该方案吗?", "确认", MessageBoxButton.YesNo);
            if (msgResult == MessageBoxResult.Yes)
            {
                Portfolios.Remove(marketSubjects);
                // The selection falls back to the first remaining portfolio, or to null once the
                // list is empty.
                Portfolio = Portfolios.FirstOrDefault();
            }

        }


        protected override void OnOK()
        {
            try
            {
                // When Validate returns false it has already shown its own message, and
                // DialogResult stays unset.
                if (Validate())
                    DialogResult = true;
            }
            catch (Exception)
            {
                // Any exception thrown during validation is reported as a generic parameter error
                // instead of propagating.
                HsMessageBox.Show("参数填写错误，请检查参数！","参数填写错误", System.Windows.MessageBoxButton.OK);
            }
        }


        public override bool Validate()
        {
            //查看每个方案下是否有列名重复的子项
            foreach (var item in Portfolios)
            {
                // Example: column names A, B, A give a list count of 3 against a set count of 2,
                // so the check fails. Names that differ only in whitespace count as distinct.
                var dateNameList = item.IntervalItems.Select(d => d.ColumnName).ToList();
                //集合转为不重复集合，若两者数量不相等则说明有重复
                var uniqueDateNameList = new HashSet<string>(dateNameList);
                if (dateNameList.Count != uniqueDateNameList.Count)
                {
                    HsMessageBox.Show("方案"+item.Name+"下存在尚未按数据物理表命名的子项，请打开数据列详情进行修改！");
                    return false;
                }
            }
            // This second pass runs only when no portfolio has duplicate names. It returns at the
            // first failing portfolio, so portfolios checked before it may already have had their
            // start and end dates updated.
            foreach (OptionTPortfolio item in Portfolios)
            {
                //方案不存在子项
                if (item.IntervalItems.Count == 0)
                {
                    HsMessageBox.Show(item.Name+":使用该方案必须至少存在一个数据子项！");
                    return false;
                }
                //方案只有一个子项
                if (item.IntervalItems.Count == 1)
                {
                    if (!string.IsNullOrWhiteSpace(item.IntervalItems.First().ColumnName))
                    {
                        // The span is copied from the single item before the date checks, so it
                        // stays stored even when those checks then fail.
                        item.StartDateTime = item.IntervalItems.First().StartDate;
                        item.EndDateTime = item.IntervalItems.First().EndDate;

                        // Comparisons use .Date, so the time of day is ignored and equal days
                        // fail: the start must be at least one day before the end.
                        if (item.IntervalItems.First().StartDate.Date >= item.IntervalItems.First().EndDate.Date)
                        {
                            HsMessageBox.Show("数据起始日期不能大于数据截止日期！");
                            return false;
                        }

                        // EndDateTime holds the item's end date just copied above, and it must
                        // fall before today's date on the local clock.
                        if (item.EndDateTime.Date >= DateTime.Now.Date)
                        {
                            HsMessageBox.Show("数据截止日应小于当前日期！");
                            return false;
                        }
                    }
                    else
                    {
                        HsMessageBox.Show(item.Name + ": 方案子项不正确,请检查方案子项!");
                        return false;
                    }
                }
                else
                {
                    // With two or more items, each item must have a non-blank column name and pass
                    // the same day checks as the single-item case before the items are compared
                    // with each other.
                    foreach (var s in item.IntervalItems)
                    {
                        if (string.IsNullOrWhiteSpace(s.ColumnName))
                        {
                            HsMessageBox.Show(item.Name + ": 方案子项不正确,请检查方案子项!");
                            return false;
                        }
                        
                        if (s.StartDate.Date >= s.EndDate.Date)
                        {
                            HsMessageBox.Show("数据起始日期不能大于数据截止日期！");
                            return false;
                        }
                      

                        if (s.EndDate.Date >= DateTime.Now.Date)
                        {
                            HsMessageBox.Show("数据截止日应小于当前日期！");
                            return false;
                        }
                       
                    }
                    // Sorting by start day means only adjacent pairs need checking. The span takes
                    // the end of the item that starts last; the loop below requires end dates to
                    // rise with start dates, so on success that is also the latest end.
                    var ms = item.IntervalItems.OrderBy(d => d.StartDate.Date).ToList();
                    item.StartDateTime = ms.FirstOrDefault().StartDate;
                    item.EndDateTime = ms.LastOrDefault().EndDate;
                    //检查子项中日期的相互重叠
                    for (int i = 0; i < ms.Count - 1; i++)
                    {
                        if (ms[i].StartDate.Date >= ms[i + 1].StartDate.Date)
                        {
                            HsMessageBox.Show("数据起始日期必须大于上一段数据起始日!");
                            return false;
                        }
                        if (ms[i].EndDate.Date >= ms[i + 1].EndDate.Date)
                        {
                            HsMessageBox.Show("数据截止日期必须大于上一段数据截止日!");
                            return false;
                        }
                        // Example: day 1–10 followed by day 10–20 fails because one item's end and
                        // the next item's start may not share a day; day 1–10 followed by day
                        // 11–20 passes.
                        if (ms[i].EndDate.Date >= ms[i + 1].StartDate.Date)
                        {
                            HsMessageBox.Show("当前子项的数据起始日期必须大于上一段数据的截止日期!");
                            return false;
                        }
                    }
                }
                  
            }           
            // Reached only when every portfolio passes both passes.
            return true;
        }
    }
}
