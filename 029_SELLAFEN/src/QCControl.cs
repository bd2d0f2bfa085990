/*
 * Abstract base for controls that log through a per-type Log, show a busy state and react to
 * events from an injected data API and component helper. The constructor hooks Initialized, and
 * when that fires OnOpened runs on a thread-pool task, so subclass overrides of OnOpened execute
 * off the UI thread. Most property getters therefore read their dependency property through
 * Dispatcher.Invoke, which lets that background code reach values owned by the UI thread.
 * Assigning DataApi or ComponentHelper moves event subscriptions from the old object to the new
 * one: ControlClosed goes to OnClosed, and the helper's account and refresh events go to the
 * virtual AccountChanged and ManualRefreshed. Setting BusyText drives the read-only IsBusy flag,
 * and AccountNeeded raises a bubbling routed event that asks ancestors for an account.
 */
namespace SELLAFEN
{
    using HSUCF.Log;
    using IUV.Common.Models;
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using IO = System.IO;

    public abstract class QCControl : Control, IContainer
    {
        /// <summary>
        /// Bubbling routed event raised by AccountNeeded; handlers on ancestor elements receive the
        /// requested account type in the event args.
        /// </summary>
        public static readonly RoutedEvent AccountNeedEvent = EventManager.RegisterRoutedEvent("AccountNeed", RoutingStrategy.Bubble, typeof(EventHandler<AccountNeedEventArgs>), typeof(QCControl));
        public static readonly DependencyProperty OptionAcountProperty = DependencyProperty.Register("OptionAcount", typeof(Account), typeof(QCControl));
        public static readonly DependencyProperty FutuAcountProperty = DependencyProperty.Register("FutuAcount", typeof(Account), typeof(QCControl));
        public static readonly DependencyProperty SecuAcountProperty = DependencyProperty.Register("SecuAcount", typeof(Account), typeof(QCControl));
        public static readonly DependencyProperty WindowTypeProperty = DependencyProperty.Register("WindowType", typeof(Type), typeof(QCControl), new FrameworkPropertyMetadata(typeof(Window)));
        /// <summary>
        /// The adapter instance in the metadata default is a single object, shared by every
        /// QCControl that never sets its own MessageBox.
        /// </summary>
        public static readonly DependencyProperty MessageBoxProperty = DependencyProperty.Register("MessageBox", typeof(IMessageBoxAdapter), typeof(QCControl), new FrameworkPropertyMetadata(new MessageBoxAdapter()));
        /// <summary>
        /// The change callbacks on DataApi and ComponentHelper keep this control's event
        /// subscriptions in step with whichever object is currently assigned.
        /// </summary>
        public static readonly DependencyProperty DataApiProperty = DependencyProperty.Register("DataApi", typeof(IDataApi), typeof(QCControl), new FrameworkPropertyMetadata(null, QCControl.DataApiPropertyChanged));
        public static readonly DependencyProperty ComponentHelperProperty = DependencyProperty.Register("ComponentHelper", typeof(IHSQCComponentHelper), typeof(QCControl), new FrameworkPropertyMetadata(null, QCControl.ComponentHelperPropertyChanged));
        /// <summary>
        /// IsBusy and BusyText are read-only to outsiders, because only holders of these private
        /// keys can write them; IsBusy is mainly driven by changes to BusyText.
        /// </summary>
        private static readonly DependencyPropertyKey mIsBusyPropertyKey = DependencyProperty.RegisterReadOnly("IsBusy", typeof(bool), typeof(QCControl), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsBusyProperty = mIsBusyPropertyKey.DependencyProperty;
        private static readonly DependencyPropertyKey mBusyTextPropertyKey = DependencyProperty.RegisterReadOnly("BusyText", typeof(string), typeof(QCControl), new FrameworkPropertyMetadata(new PropertyChangedCallback(QCControl.OnBusyTextPropertyChanged)));
        public static readonly DependencyProperty BusyTextProperty = mBusyTextPropertyKey.DependencyProperty;
        public static readonly DependencyProperty LogRegionProperty = DependencyProperty.Register("LogRegion", typeof(Log), typeof(QCControl));
        public static readonly DependencyProperty ControlKeyProperty = DependencyProperty.Register("ControlKey", typeof(string), typeof(QCControl));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QCControl()
        {
            // Start-up work is deferred to the Initialized event instead of running here, so
            // OnOpened begins only after WPF has initialized the element.
            this.Initialized += new EventHandler(this.QCControl_Initialized);
            // GetType returns the runtime subclass, so each log is named after the concrete
            // control rather than QCControl.
            this.LogRegion = new Log(base.GetType().Name);
        }

        public event EventHandler<AccountNeedEventArgs> AccountNeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                AddHandler(AccountNeedEvent, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                RemoveHandler(AccountNeedEvent, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Account GetAccount(OptionGroupAccountType accountType)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ComponentHelperPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Subscribes to the new helper, then detaches from the old one. Removal works with
            // freshly created delegates because delegate equality compares the target and the
            // method.
            if (e.NewValue != e.OldValue)
            {
                QCControl control = (QCControl)d;
                if (e.NewValue != null)
                {
                    ((IHSQCComponentHelper)e.NewValue).ControlClosed += new ControlCloseHandler(control.OnClosed);
                    ((IHSQCComponentHelper)e.NewValue).AccountChanged += new AccoutChangeHandler(control.AccountChanged);
                    ((IHSQCComponentHelper)e.NewValue).ManualRefreshed += new ManualRefreshHandler(control.ManualRefreshed);
                }
                // Detaching from the replaced helper stops it from still calling OnClosed,
                // AccountChanged or ManualRefreshed on this control.
                if (e.OldValue != null)
                {
                    ((IHSQCComponentHelper)e.OldValue).ControlClosed -= new ControlCloseHandler(control.OnClosed);
                    ((IHSQCComponentHelper)e.OldValue).AccountChanged -= new AccoutChangeHandler(control.AccountChanged);
                    ((IHSQCComponentHelper)e.OldValue).ManualRefreshed -= new ManualRefreshHandler(control.ManualRefreshed);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ManualRefreshed()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Response AccountChanged(Account account)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DataApiPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                QCControl control = (QCControl)d;
                if (e.NewValue != null)
                {
                    ((IDataApi)e.NewValue).ControlClosed += new ControlCloseHandler(control.OnClosed);
                }
                if (e.OldValue != null)
                {
                    ((IDataApi)e.OldValue).ControlClosed -= new ControlCloseHandler(control.OnClosed);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnBusyTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Null or empty text always clears IsBusy, and any new non-empty text sets it. For
            // example, the startup text written by OnOpened turns IsBusy on until BusyText is set
            // to null or empty again.
            if (string.IsNullOrEmpty(e.NewValue as string))
            {
                d.SetValue(mIsBusyPropertyKey, false);
            }
            else if (e.NewValue != e.OldValue)
            {
                d.SetValue(mIsBusyPropertyKey, true);
            }
        }

        public Window Owner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Window.GetWindow walks up to the hosting window and returns null while the
                // control is not inside one.
                return Window.GetWindow(this);
            }
        }

        public Type WindowType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (Type)GetValue(WindowTypeProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(WindowTypeProperty, value);
            }
        }

        public IMessageBoxAdapter MessageBox
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                IMessageBoxAdapter messageBox = null;
                // Dispatcher.Invoke runs the read synchronously on the control's UI thread, so
                // background code such as OnOpened can get the value; when the caller is already
                // on that thread, the delegate runs inline.
                Dispatcher.Invoke(new Action(delegate
                {
                    messageBox = (IMessageBoxAdapter)GetValue(QCControl.MessageBoxProperty);
                }));
                return messageBox;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(MessageBoxProperty, value);
            }
        }

        public IDataApi DataApi
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Marshalled the same way as MessageBox; it returns null until a DataApi is
                // assigned.
                IDataApi api = null;
                Dispatcher.Invoke(new Action(delegate
                {
                    api = (IDataApi)GetValue(QCControl.DataApiProperty);
                }));
                return api;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(DataApiProperty, value);
            }
        }

        public IHSQCComponentHelper ComponentHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                IHSQCComponentHelper api = null;
                Dispatcher.Invoke(new Action(delegate
                {
                    api = (IHSQCComponentHelper)GetValue(QCControl.ComponentHelperProperty);
                }));
                return api;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ComponentHelperProperty, value);
            }
        }

        public bool IsBusy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                bool value2 = value;
                // The setter is protected and marshals the write, so a subclass may toggle the
                // flag from the OnOpened task thread.
                Dispatcher.Invoke(new Action(()=>{SetValue(mIsBusyPropertyKey, value2);}));
            }
        }
        public string BusyText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(BusyTextProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                string str = value;
                // Writing through the dispatcher also runs OnBusyTextPropertyChanged on the UI
                // thread, which updates IsBusy there.
                Dispatcher.Invoke(new Action(()=>{SetValue(mBusyTextPropertyKey, str);}));
            }
        }

        public Log LogRegion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Log log = null;
                // Send priority puts this read ahead of other queued dispatcher work, which
                // shortens how long a background caller waits to log.
                Dispatcher.Invoke(new Action(delegate
                {
                    log = (Log)GetValue(QCControl.LogRegionProperty);
                }), System.Windows.Threading.DispatcherPriority.Send);
                return log;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(LogRegionProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnOpened()
        {
            // Runs on a thread-pool thread. The base sets a non-empty busy text, which turns
            // IsBusy on, and overrides that call base keep that behaviour.
            BusyText = "初始化...";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnClosed()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QCControl_Initialized(object sender, EventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(this.QCControl_Initialized);
            // OnOpened runs on a background task so that start-up work does not block the UI
            // thread. Exceptions are caught inside the task and written both to this control's log
            // and to the shared application logger.
            System.Threading.Tasks.Task.Factory.StartNew(delegate
            {
                try
                {
                    this.OnOpened();
                    // The debug entry is written only when OnOpened returns without throwing.
                    this.LogRegion.AddLog("界面Opend", HSLogLevel.DEBUG);
                }
                catch (Exception exception)
                {
                    this.LogRegion.AddLog(string.Format("初始化异常,{0}", exception.Message), HSLogLevel.ERROR);
                    SELLAFENUserContext.Logger.LogException(exception, null, HSLogLevel.FATAL);
                }
            });
            
        }


        public string ControlKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string controlKey = "";
                // The local starts as an empty string, but a ControlKey that was never set reads
                // back as null, the property's default.
                Dispatcher.Invoke(new Action(() =>
                {
                    controlKey = (string)GetValue(ControlKeyProperty);
                }), System.Windows.Threading.DispatcherPriority.Send);
                return controlKey;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(ControlKeyProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetRootPath()
        {
            // Builds a relative path under Controls for this control's files. A null or empty
            // ControlKey yields "Controls", while a key "Order" yields "Controls\Order" with the
            // platform separator.
            if (string.IsNullOrEmpty(ControlKey))
            {
                return "Controls";
            }
            else
            {
                return IO.Path.Combine("Controls", ControlKey);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetRootPath(string accountpath)
        {
            if (string.IsNullOrEmpty(accountpath))
            {
                return "Controls";
            }
            else
            {
                return IO.Path.Combine("Controls", accountpath);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AccountNeeded(OptionGroupAccountType optionGroupAccount)
        {
            // This control is the event source, so routing starts here and bubbles up to its
            // ancestors.
            AccountNeedEventArgs args = new AccountNeedEventArgs(AccountNeedEvent, this);
            args.AccountType = optionGroupAccount;
            // The event is raised on the application's dispatcher, so callers on background
            // threads can request an account. Invoke blocks until every handler has run.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.RaiseEvent(args);
            }));

        }
    }
}
