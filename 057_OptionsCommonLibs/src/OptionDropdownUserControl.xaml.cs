/*
 * Code-behind for a dropdown control that creates its own OptionDropdownViewModel, binds it as
 * DataContext and forwards the MsgHandId and RemoveRrepeatability settings into it. Mouse and
 * toggle events call ResetData to reload the first-level list. After each selection change, a
 * background task waits about 200 ms and then, on the UI thread, reopens the dropdown if the view
 * model still shows the combo box. As a result, picking an item that leads to another level opens
 * the list again.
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
    /// OptionDropdownUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class OptionDropdownUserControl : UserControl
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
                // The view model is created in the constructor, so it exists whenever this
                // property is set; the copy held there is the id used for publishing and
                // strategy-list calls.
                optionDropdownViewModel.msgHandId = msgHandId;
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

                optionDropdownViewModel.removeRrepeatability = removeRrepeatability;
            }
        }
        OptionDropdownViewModel optionDropdownViewModel;

        public OptionDropdownUserControl()
        {
            InitializeComponent();

            optionDropdownViewModel = new OptionDropdownViewModel();
            this.DataContext = optionDropdownViewModel;
        }

        /// <summary>
        /// Once a final selection has hidden the combo box, clicking the text box shows it again
        /// with the first-level list.
        /// </summary>
        private void HsTextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!optionDropdownViewModel.IsDisplayCombBox)
            {
                optionDropdownViewModel.ResetData();
            }
        }

        private void HsComboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // TickCount subtraction in int arithmetic stays correct across the counter's
            // wraparound; the loop spins until 200 ms have passed.
            int tick = System.Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {
                    // Wait.
                }
                while (System.Environment.TickCount - tick < 200);

                // The dropdown must be touched on the UI thread, so the check runs through the
                // dispatcher; if the view model hid the combo box in the meantime, the dropdown
                // stays closed.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var comboBox = sender as ComboBox;
                    if (optionDropdownViewModel.IsDisplayCombBox)
                    {

                        comboBox.IsDropDownOpen = true;
                    }
                }));
            });
        }
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            optionDropdownViewModel.ResetData();
        }

        /// <summary>
        /// Only the code returns to the placeholder; SelectedOptionName and SelectedOptionInfo keep
        /// their values.
        /// </summary>
        public void clear()
        {
            optionDropdownViewModel.SelectedOptionCode = "--选择--";
        }
    }
}
