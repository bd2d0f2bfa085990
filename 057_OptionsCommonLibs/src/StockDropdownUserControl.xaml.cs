/*
 * Code-behind for a dropdown that owns a StockDropdownViewModel as its DataContext and copies its
 * MsgHandId and RemoveRrepeatability settings into that view model. Clicks on the text box or
 * toggle button ask the view model to rebuild its list. Each selection change schedules a check
 * about 200 ms later on the UI thread, which reopens the dropdown only if the view model still
 * shows the combo box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using System.Threading.Tasks;

namespace OptionsCommonLibs
{
    /// <summary>
    /// StockDropdownUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class StockDropdownUserControl : UserControl
    {
        private string msgHandId;
        public string MsgHandId
        {
            get
            {
                return this.msgHandId;
            }
            set
            {
                this.msgHandId = value;
                // The copy in the view model is the id it uses when publishing a pick and adding
                // to the strategy list.
                stockDropdownViewModel.msgHandId = msgHandId;
            }
        }
        
        bool removeRrepeatability = true;
        /// <summary>
        /// switch
        /// </summary>
        public bool RemoveRrepeatability
        {
            get { return removeRrepeatability; }
            set
            {
                removeRrepeatability = value;

                stockDropdownViewModel.removeRrepeatability = removeRrepeatability;
            }
        }

        StockDropdownViewModel stockDropdownViewModel;
        public StockDropdownUserControl()
        {
            InitializeComponent();

            // Created after InitializeComponent; the property setters above use this field and
            // need it non-null, which holds once construction finishes.
            stockDropdownViewModel = new StockDropdownViewModel();
            this.DataContext = stockDropdownViewModel;
        }

        private void HsTextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           // A click reloads the list only after a pick has hidden the combo box; while the box is
           // shown, the click changes nothing here.
           if (!stockDropdownViewModel.IsDisplayCombBox)
            {
                stockDropdownViewModel.ResetData();
            }
        }

        private void HsComboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The start time comes from TickCount, and the difference is taken in int arithmetic,
            // which stays correct when the counter wraps; the task spins until 200 ms have passed.
            int tick = System.Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {
                    // Wait.
                }
                while (System.Environment.TickCount - tick < 200);

                // The dropdown is a UI element, so the check and reopen are queued on the
                // dispatcher; a pick that set IsDisplayCombBox to false in the meantime leaves it
                // closed.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                          {
                                                                              var comboBox = sender as ComboBox;
                                                                              if (stockDropdownViewModel.IsDisplayCombBox)
                                                                              {

                                                                                  comboBox.IsDropDownOpen = true;
                                                                              }
                                                                          }));
            });
        }

        /// <summary>
        /// Unlike the text box click, the toggle always reloads, even while the combo box is shown.
        /// </summary>
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            stockDropdownViewModel.ResetData();
        }

        /// <summary>
        /// Resets only the code to the placeholder text; the name and the selected item are left as
        /// they were.
        /// </summary>
        public void clear()
        {
            stockDropdownViewModel.SelectedOptionCode = "--选择--";
        }
    }
}
