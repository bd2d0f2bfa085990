/*
 * Bindable view-model for one fund figure shown in a resizable column. Its name, English name,
 * field key, display value, up/down flag, colour, visibility, check state and width each raise
 * PropertyChanged when set. Its drag command lets the view widen or narrow the item while keeping
 * the width between 60 and 200.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using HSUCF.WPF.Core;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media;

namespace Prironor.DataModel.Combine
{
    public class Funds : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The name strings passed by setters must match the property names exactly for bindings to
        /// refresh; setters raise the event even when the value is unchanged.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        private System.Windows.Media.Brush _ForegroundColor;
        public System.Windows.Media.Brush ForegroundColor
        {
            get { return _ForegroundColor; }
            set 
            {
                _ForegroundColor = value;
                OnPropertyChanged("ForegroundColor");
            }
        }

        private string _Value;
        /// <summary>
        /// The up/down flag is stored and notified separately from Value; setting Value leaves it
        /// as it was.
        /// </summary>
        private UpDownFlag _UpDownFlag;
        public UpDownFlag UpDownFlag
        {
            get { return _UpDownFlag; }
            set
            {
                _UpDownFlag = value;
                OnPropertyChanged("UpDownFlag");
            }
        }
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

        private string _englishName;
        public string EnglishName
        {
            get
            {
                return _englishName;
            }
            set
            {
                _englishName = value;
                OnPropertyChanged("EnglishName");
            }
        }
        private string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _Field;
        public string Field
        {
            get
            {
                return _Field;
            }
            set
            {
                _Field = value;
                OnPropertyChanged("Field");
            }
        }

        /// <summary>
        /// Collapsed until set otherwise.
        /// </summary>
        private Visibility _Visib = Visibility.Collapsed;
        public Visibility Visib
        {
            get
            {
                return _Visib;
            }
            set
            {
                _Visib = value;
                OnPropertyChanged("Visib");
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
        /// Starting width 120, inside the 60–200 range the drag command enforces.
        /// </summary>
        private double _fundWidth = 120;
        public double FundWidth
        {
            get { return _fundWidth; }
            set
            {
                _fundWidth = value;
                OnPropertyChanged("FundWidth");
            }
        }

        /// <summary>
        /// Each read builds a new RelayCommand. The parameter must be an ExCommandParameter
        /// wrapping DragDeltaEventArgs; anything else is ignored.
        /// </summary>
        public ICommand FundDragDeltaCommand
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
                            double newWidth = FundWidth + arg.HorizontalChange;
                            // A move that would leave the range is dropped entirely rather than
                            // clamped. From 120, a +50 drag gives 170 and is applied, while a +100
                            // drag gives 220 and leaves the width at 120.
                            if ((newWidth >= 60.0d) && (newWidth <= 200.0d))
                            {
                                FundWidth = newWidth;
                            }
                        }
                    }
                });
            }
        }
    }
}
