/*
 * Holds display state for nineteen slots, each made of a text string, two SolidColorBrush values
 * (Fg and Bg) and a header string, so that data-binding consumers such as WPF views can show them
 * and refresh when they change. Every property setter compares the incoming value with its backing
 * field, stores it only when it differs, and then raises PropertyChanged with the property's exact
 * name. Callers fill the object by setting properties one at a time. There is no constructor and
 * there are no defaults, so each value reads as null until it is first assigned. The only shared
 * state is the backing fields and the single PropertyChanged event.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that bindings on an instance are told which named
    /// property changed. The class holds no logic beyond the notifier and the accessors, so any
    /// choice of text or colour is made by whatever code assigns these properties.
    /// </summary>
    public class DisplayTQuote : INotifyPropertyChanged
    {
        /// <summary>
        /// First slot. The Txt field holds the displayed string, the Fg and Bg fields hold brushes,
        /// and the Header field holds a separate string. Every later group repeats this four-field
        /// layout under its own prefix.
        /// </summary>
        private String _C1Txt;
        /// <summary>
        /// Brushes are stored by reference, so the instance a caller assigns is the very object
        /// this class later hands to bindings.
        /// </summary>
        private System.Windows.Media.SolidColorBrush _C1Fg;
        private System.Windows.Media.SolidColorBrush _C1Bg;
        private String _C1Header;

        /// <summary>
        /// Slots C2 through C9 follow in order. Nothing in this class links one slot to another, so
        /// each can change without touching its neighbours.
        /// </summary>
        private String _C2Txt;
        private System.Windows.Media.SolidColorBrush _C2Fg;
        private System.Windows.Media.SolidColorBrush _C2Bg;
        private String _C2Header;

        private String _C3Txt;
        private System.Windows.Media.SolidColorBrush _C3Fg;
        private System.Windows.Media.SolidColorBrush _C3Bg;
        private String _C3Header;

        private String _C4Txt;
        private System.Windows.Media.SolidColorBrush _C4Fg;
        private System.Windows.Media.SolidColorBrush _C4Bg;
        private String _C4Header;

        private String _C5Txt;
        private System.Windows.Media.SolidColorBrush _C5Fg;
        private System.Windows.Media.SolidColorBrush _C5Bg;
        private String _C5Header;

        private String _C6Txt;
        private System.Windows.Media.SolidColorBrush _C6Fg;
        private System.Windows.Media.SolidColorBrush _C6Bg;
        private String _C6Header;

        private String _C7Txt;
        private System.Windows.Media.SolidColorBrush _C7Fg;
        private System.Windows.Media.SolidColorBrush _C7Bg;
        private String _C7Header;

        private String _C8Txt;
        private System.Windows.Media.SolidColorBrush _C8Fg;
        private System.Windows.Media.SolidColorBrush _C8Bg;
        private String _C8Header;

        private String _C9Txt;
        private System.Windows.Media.SolidColorBrush _C9Fg;
        private System.Windows.Media.SolidColorBrush _C9Bg;
        private String _C9Header;

        /// <summary>
        /// The CP group comes after C9 and has the same four-field shape. That makes ten C-prefixed
        /// groups against nine P-prefixed ones.
        /// </summary>
        private String _CPTxt;
        private System.Windows.Media.SolidColorBrush _CPFg;
        private System.Windows.Media.SolidColorBrush _CPBg;
        private String _CPHeader;

        /// <summary>
        /// P1 to P9 mirror C1 to C9 field for field, but there is no P counterpart to CP. Code that
        /// walks the groups in pairs must handle CP on its own.
        /// </summary>
        private String _P1Txt;
        private System.Windows.Media.SolidColorBrush _P1Fg;
        private System.Windows.Media.SolidColorBrush _P1Bg;
        private String _P1Header;

        private String _P2Txt;
        private System.Windows.Media.SolidColorBrush _P2Fg;
        private System.Windows.Media.SolidColorBrush _P2Bg;
        private String _P2Header;

        private String _P3Txt;
        private System.Windows.Media.SolidColorBrush _P3Fg;
        private System.Windows.Media.SolidColorBrush _P3Bg;
        private String _P3Header;

        private String _P4Txt;
        private System.Windows.Media.SolidColorBrush _P4Fg;
        private System.Windows.Media.SolidColorBrush _P4Bg;
        private String _P4Header;

        private String _P5Txt;
        private System.Windows.Media.SolidColorBrush _P5Fg;
        private System.Windows.Media.SolidColorBrush _P5Bg;
        private String _P5Header;

        private String _P6Txt;
        private System.Windows.Media.SolidColorBrush _P6Fg;
        private System.Windows.Media.SolidColorBrush _P6Bg;
        private String _P6Header;

        private String _P7Txt;
        private System.Windows.Media.SolidColorBrush _P7Fg;
        private System.Windows.Media.SolidColorBrush _P7Bg;
        private String _P7Header;

        private String _P8Txt;
        private System.Windows.Media.SolidColorBrush _P8Fg;
        private System.Windows.Media.SolidColorBrush _P8Bg;
        private String _P8Header;

        private String _P9Txt;
        private System.Windows.Media.SolidColorBrush _P9Fg;
        private System.Windows.Media.SolidColorBrush _P9Bg;
        private String _P9Header;

        /// <summary>
        /// Raised from OnPropertyChanged after a backing field has been updated. It stays null
        /// until something subscribes, which is why every raise passes through the null check
        /// below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so outside code can raise a notification for any name, including one that
        /// matches no property. WPF treats a null or empty name as a change to every property on
        /// the object.
        /// </summary>
        public void OnPropertyChanged(String Name)
        {
            // With no subscribers the call is skipped and nothing happens. Otherwise handlers run
            // synchronously on the calling thread, so a setter does not return until every handler
            // has finished.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }
        

        /// <summary>
        /// String's != compares contents, so assigning an equal string that is a different instance
        /// raises nothing. Assigning null when the field is already null is also silent, while null
        /// to "x" or "x" to null notifies once. The field is written before the event is raised, so
        /// handlers that read C1Txt see the new value.
        /// </summary>
        public String C1Txt { get { return _C1Txt; } set { if (_C1Txt != value) { _C1Txt = value; OnPropertyChanged("C1Txt"); } } }
        /// <summary>
        /// SolidColorBrush does not overload !=, so this is a reference comparison. A new brush
        /// with the same colour still counts as a change and raises C1Fg. Changing the Color of the
        /// brush already stored raises nothing from this property, because the reference is
        /// unchanged.
        /// </summary>
        public System.Windows.Media.SolidColorBrush C1Fg { get { return _C1Fg; } set { if (_C1Fg != value) { _C1Fg = value; OnPropertyChanged("C1Fg"); } } }
        public System.Windows.Media.SolidColorBrush C1Bg { get { return _C1Bg; } set { if (_C1Bg != value) { _C1Bg = value; OnPropertyChanged("C1Bg"); } } }
        /// <summary>
        /// The name passed to OnPropertyChanged must match the property name exactly. A mismatched
        /// string would leave bindings to C1Header stale without any error.
        /// </summary>
        public String C1Header { get { return _C1Header; } set { if (_C1Header != value) { _C1Header = value; OnPropertyChanged("C1Header"); } } }

        public String C2Txt { get { return _C2Txt; } set { if (_C2Txt != value) { _C2Txt = value; OnPropertyChanged("C2Txt"); } } }
        public System.Windows.Media.SolidColorBrush C2Fg { get { return _C2Fg; } set { if (_C2Fg != value) { _C2Fg = value; OnPropertyChanged("C2Fg"); } } }
        public System.Windows.Media.SolidColorBrush C2Bg { get { return _C2Bg; } set { if (_C2Bg != value) { _C2Bg = value; OnPropertyChanged("C2Bg"); } } }
        public String C2Header { get { return _C2Header; } set { if (_C2Header != value) { _C2Header = value; OnPropertyChanged("C2Header"); } } }

        public String C3Txt { get { return _C3Txt; } set { if (_C3Txt != value) { _C3Txt = value; OnPropertyChanged("C3Txt"); } } }
        public System.Windows.Media.SolidColorBrush C3Fg { get { return _C3Fg; } set { if (_C3Fg != value) { _C3Fg = value; OnPropertyChanged("C3Fg"); } } }
        public System.Windows.Media.SolidColorBrush C3Bg { get { return _C3Bg; } set { if (_C3Bg != value) { _C3Bg = value; OnPropertyChanged("C3Bg"); } } }
        public String C3Header { get { return _C3Header; } set { if (_C3Header != value) { _C3Header = value; OnPropertyChanged("C3Header"); } } }

        public String C4Txt { get { return _C4Txt; } set { if (_C4Txt != value) { _C4Txt = value; OnPropertyChanged("C4Txt"); } } }
        public System.Windows.Media.SolidColorBrush C4Fg { get { return _C4Fg; } set { if (_C4Fg != value) { _C4Fg = value; OnPropertyChanged("C4Fg"); } } }
        public System.Windows.Media.SolidColorBrush C4Bg { get { return _C4Bg; } set { if (_C4Bg != value) { _C4Bg = value; OnPropertyChanged("C4Bg"); } } }
        public String C4Header { get { return _C4Header; } set { if (_C4Header != value) { _C4Header = value; OnPropertyChanged("C4Header"); } } }

        public String C5Txt { get { return _C5Txt; } set { if (_C5Txt != value) { _C5Txt = value; OnPropertyChanged("C5Txt"); } } }
        public System.Windows.Media.SolidColorBrush C5Fg { get { return _C5Fg; } set { if (_C5Fg != value) { _C5Fg = value; OnPropertyChanged("C5Fg"); } } }
        public System.Windows.Media.SolidColorBrush C5Bg { get { return _C5Bg; } set { if (_C5Bg != value) { _C5Bg = value; OnPropertyChanged("C5Bg"); } } }
        public String C5Header { get { return _C5Header; } set { if (_C5Header != value) { _C5Header = value; OnPropertyChanged("C5Header"); } } }

        /// <summary>
        /// Each setter in this run repeats the C1 pattern with its own field and name string. When
        /// adding or renaming a property, change the field, both uses of it in the setter and the
        /// string literal together.
        /// </summary>
        public String C6Txt { get { return _C6Txt; } set { if (_C6Txt != value) { _C6Txt = value; OnPropertyChanged("C6Txt"); } } }
        public System.Windows.Media.SolidColorBrush C6Fg { get { return _C6Fg; } set { if (_C6Fg != value) { _C6Fg = value; OnPropertyChanged("C6Fg"); } } }
        public System.Windows.Media.SolidColorBrush C6Bg { get { return _C6Bg; } set { if (_C6Bg != value) { _C6Bg = value; OnPropertyChanged("C6Bg"); } } }
        public String C6Header { get { return _C6Header; } set { if (_C6Header != value) { _C6Header = value; OnPropertyChanged("C6Header"); } } }

        public String C7Txt { get { return _C7Txt; } set { if (_C7Txt != value) { _C7Txt = value; OnPropertyChanged("C7Txt"); } } }
        public System.Windows.Media.SolidColorBrush C7Fg { get { return _C7Fg; } set { if (_C7Fg != value) { _C7Fg = value; OnPropertyChanged("C7Fg"); } } }
        public System.Windows.Media.SolidColorBrush C7Bg { get { return _C7Bg; } set { if (_C7Bg != value) { _C7Bg = value; OnPropertyChanged("C7Bg"); } } }
        public String C7Header { get { return _C7Header; } set { if (_C7Header != value) { _C7Header = value; OnPropertyChanged("C7Header"); } } }

        public String C8Txt { get { return _C8Txt; } set { if (_C8Txt != value) { _C8Txt = value; OnPropertyChanged("C8Txt"); } } }
        public System.Windows.Media.SolidColorBrush C8Fg { get { return _C8Fg; } set { if (_C8Fg != value) { _C8Fg = value; OnPropertyChanged("C8Fg"); } } }
        public System.Windows.Media.SolidColorBrush C8Bg { get { return _C8Bg; } set { if (_C8Bg != value) { _C8Bg = value; OnPropertyChanged("C8Bg"); } } }
        public String C8Header { get { return _C8Header; } set { if (_C8Header != value) { _C8Header = value; OnPropertyChanged("C8Header"); } } }

        public String C9Txt { get { return _C9Txt; } set { if (_C9Txt != value) { _C9Txt = value; OnPropertyChanged("C9Txt"); } } }
        public System.Windows.Media.SolidColorBrush C9Fg { get { return _C9Fg; } set { if (_C9Fg != value) { _C9Fg = value; OnPropertyChanged("C9Fg"); } } }
        public System.Windows.Media.SolidColorBrush C9Bg { get { return _C9Bg; } set { if (_C9Bg != value) { _C9Bg = value; OnPropertyChanged("C9Bg"); } } }
        public String C9Header { get { return _C9Header; } set { if (_C9Header != value) { _C9Header = value; OnPropertyChanged("C9Header"); } } }

        /// <summary>
        /// The CP properties notify under CP names, so bindings must use the CP prefix rather than
        /// a number.
        /// </summary>
        public String CPTxt { get { return _CPTxt; } set { if (_CPTxt != value) { _CPTxt = value; OnPropertyChanged("CPTxt"); } } }
        public System.Windows.Media.SolidColorBrush CPFg { get { return _CPFg; } set { if (_CPFg != value) { _CPFg = value; OnPropertyChanged("CPFg"); } } }
        public System.Windows.Media.SolidColorBrush CPBg { get { return _CPBg; } set { if (_CPBg != value) { _CPBg = value; OnPropertyChanged("CPBg"); } } }
        public String CPHeader { get { return _CPHeader; } set { if (_CPHeader != value) { _CPHeader = value; OnPropertyChanged("CPHeader"); } } }

        /// <summary>
        /// The P-prefixed properties keep the same compare, store and notify order. A string equal
        /// in content is ignored, and a brush counts as changed only when a different instance is
        /// assigned.
        /// </summary>
        public String P1Txt { get { return _P1Txt; } set { if (_P1Txt != value) { _P1Txt = value; OnPropertyChanged("P1Txt"); } } }
        public System.Windows.Media.SolidColorBrush P1Fg { get { return _P1Fg; } set { if (_P1Fg != value) { _P1Fg = value; OnPropertyChanged("P1Fg"); } } }
        public System.Windows.Media.SolidColorBrush P1Bg { get { return _P1Bg; } set { if (_P1Bg != value) { _P1Bg = value; OnPropertyChanged("P1Bg"); } } }
        public String P1Header { get { return _P1Header; } set { if (_P1Header != value) { _P1Header = value; OnPropertyChanged("P1Header"); } } }

        public String P2Txt { get { return _P2Txt; } set { if (_P2Txt != value) { _P2Txt = value; OnPropertyChanged("P2Txt"); } } }
        public System.Windows.Media.SolidColorBrush P2Fg { get { return _P2Fg; } set { if (_P2Fg != value) { _P2Fg = value; OnPropertyChanged("P2Fg"); } } }
        public System.Windows.Media.SolidColorBrush P2Bg { get { return _P2Bg; } set { if (_P2Bg != value) { _P2Bg = value; OnPropertyChanged("P2Bg"); } } }
        public String P2Header { get { return _P2Header; } set { if (_P2Header != value) { _P2Header = value; OnPropertyChanged("P2Header"); } } }

        public String P3Txt { get { return _P3Txt; } set { if (_P3Txt != value) { _P3Txt = value; OnPropertyChanged("P3Txt"); } } }
        public System.Windows.Media.SolidColorBrush P3Fg { get { return _P3Fg; } set { if (_P3Fg != value) { _P3Fg = value; OnPropertyChanged("P3Fg"); } } }
        public System.Windows.Media.SolidColorBrush P3Bg { get { return _P3Bg; } set { if (_P3Bg != value) { _P3Bg = value; OnPropertyChanged("P3Bg"); } } }
        public String P3Header { get { return _P3Header; } set { if (_P3Header != value) { _P3Header = value; OnPropertyChanged("P3Header"); } } }

        public String P4Txt { get { return _P4Txt; } set { if (_P4Txt != value) { _P4Txt = value; OnPropertyChanged("P4Txt"); } } }
        public System.Windows.Media.SolidColorBrush P4Fg { get { return _P4Fg; } set { if (_P4Fg != value) { _P4Fg = value; OnPropertyChanged("P4Fg"); } } }
        public System.Windows.Media.SolidColorBrush P4Bg { get { return _P4Bg; } set { if (_P4Bg != value) { _P4Bg = value; OnPropertyChanged("P4Bg"); } } }
        public String P4Header { get { return _P4Header; } set { if (_P4Header != value) { _P4Header = value; OnPropertyChanged("P4Header"); } } }

        public String P5Txt { get { return _P5Txt; } set { if (_P5Txt != value) { _P5Txt = value; OnPropertyChanged("P5Txt"); } } }
        public System.Windows.Media.SolidColorBrush P5Fg { get { return _P5Fg; } set { if (_P5Fg != value) { _P5Fg = value; OnPropertyChanged("P5Fg"); } } }
        public System.Windows.Media.SolidColorBrush P5Bg { get { return _P5Bg; } set { if (_P5Bg != value) { _P5Bg = value; OnPropertyChanged("P5Bg"); } } }
        public String P5Header { get { return _P5Header; } set { if (_P5Header != value) { _P5Header = value; OnPropertyChanged("P5Header"); } } }

        public String P6Txt { get { return _P6Txt; } set { if (_P6Txt != value) { _P6Txt = value; OnPropertyChanged("P6Txt"); } } }
        public System.Windows.Media.SolidColorBrush P6Fg { get { return _P6Fg; } set { if (_P6Fg != value) { _P6Fg = value; OnPropertyChanged("P6Fg"); } } }
        public System.Windows.Media.SolidColorBrush P6Bg { get { return _P6Bg; } set { if (_P6Bg != value) { _P6Bg = value; OnPropertyChanged("P6Bg"); } } }
        public String P6Header { get { return _P6Header; } set { if (_P6Header != value) { _P6Header = value; OnPropertyChanged("P6Header"); } } }

        public String P7Txt { get { return _P7Txt; } set { if (_P7Txt != value) { _P7Txt = value; OnPropertyChanged("P7Txt"); } } }
        public System.Windows.Media.SolidColorBrush P7Fg { get { return _P7Fg; } set { if (_P7Fg != value) { _P7Fg = value; OnPropertyChanged("P7Fg"); } } }
        public System.Windows.Media.SolidColorBrush P7Bg { get { return _P7Bg; } set { if (_P7Bg != value) { _P7Bg = value; OnPropertyChanged("P7Bg"); } } }
        public String P7Header { get { return _P7Header; } set { if (_P7Header != value) { _P7Header = value; OnPropertyChanged("P7Header"); } } }

        public String P8Txt { get { return _P8Txt; } set { if (_P8Txt != value) { _P8Txt = value; OnPropertyChanged("P8Txt"); } } }
        public System.Windows.Media.SolidColorBrush P8Fg { get { return _P8Fg; } set { if (_P8Fg != value) { _P8Fg = value; OnPropertyChanged("P8Fg"); } } }
        public System.Windows.Media.SolidColorBrush P8Bg { get { return _P8Bg; } set { if (_P8Bg != value) { _P8Bg = value; OnPropertyChanged("P8Bg"); } } }
        public String P8Header { get { return _P8Header; } set { if (_P8Header != value) { _P8Header = value; OnPropertyChanged("P8Header"); } } }

        /// <summary>
        /// Last group of accessors. An object with nothing assigned reports null for all 76
        /// properties, so a view bound before the first update gets null text and null brushes.
        /// </summary>
        public String P9Txt { get { return _P9Txt; } set { if (_P9Txt != value) { _P9Txt = value; OnPropertyChanged("P9Txt"); } } }
        public System.Windows.Media.SolidColorBrush P9Fg { get { return _P9Fg; } set { if (_P9Fg != value) { _P9Fg = value; OnPropertyChanged("P9Fg"); } } }
        public System.Windows.Media.SolidColorBrush P9Bg { get { return _P9Bg; } set { if (_P9Bg != value) { _P9Bg = value; OnPropertyChanged("P9Bg"); } } }
        /// <summary>
        /// P9Header is the final property. There is no bulk setter, so refreshing a whole slot or
        /// every slot raises one notification per changed value rather than a single notification
        /// for the object.
        /// </summary>
        public String P9Header { get { return _P9Header; } set { if (_P9Header != value) { _P9Header = value; OnPropertyChanged("P9Header"); } } }


    }
}
