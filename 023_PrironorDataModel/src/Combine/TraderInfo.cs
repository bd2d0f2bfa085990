/*
 * Bindable row for one trader seat in a resizable, checkable list. Value, IsCheck, ItemWidth and
 * ForegroundColor notify bindings when set, while TraderID and Name are plain properties. Width
 * changes come from drag deltas through ItemDragDeltaCommand.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using HSUCF.WPF.Core;
using System.Windows.Controls.Primitives;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Combine
{
    public class TraderInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// The default foreground is a solid RGB(246, 166, 35) brush, created anew for each
        /// instance.
        /// </summary>
        private System.Windows.Media.Brush _ForegroundColor = new SolidColorBrush(Color.FromRgb(246, 166, 35));
        public System.Windows.Media.Brush ForegroundColor
        {
            get { return _ForegroundColor; }
            set
            {
                _ForegroundColor = value;
                OnPropertyChanged("ForegroundColor");
            }
        }

        /// <summary>
        /// No change notification, so values set after binding will not refresh the view.
        /// </summary>
        public string TraderID { get; set; }
        public string Name { get; set; }
        private string _Value;
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        private bool _IsCheck;
        public bool IsCheck
        {
            get
            {
                return _IsCheck;
            }
            set
            {
                _IsCheck = value;
                OnPropertyChanged("IsCheck");
            }
        }

        /// <summary>
        /// Default 180, inside the 60–200 range the drag command keeps.
        /// </summary>
        private double _itemWidth = 180;
        public double ItemWidth
        {
            get { return _itemWidth; }
            set
            {
                _itemWidth = value;
                OnPropertyChanged("ItemWidth");
            }
        }

        /// <summary>
        /// Supplied by the owner; this class never invokes it.
        /// </summary>
        public ICommand ItemCheckedCommand { get; set; }

        public ICommand ItemDragDeltaCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    var exObj = obj as ExCommandParameter;
                    if (null != exObj)
                    {
                        var arg = exObj.EventArgs as DragDeltaEventArgs;
                        if (null != arg)
                        {
                            // Out-of-range results are ignored, not clamped. From 180, a -150 drag
                            // gives 30 and is dropped, while a -40 drag gives 140 and is applied.
                            double newWidth = ItemWidth + arg.HorizontalChange;
                            if ((newWidth >= 60.0d) && (newWidth <= 200.0d))
                            {
                                ItemWidth = newWidth;
                            }
                        }
                    }
                });
            }
        }
    }
}
