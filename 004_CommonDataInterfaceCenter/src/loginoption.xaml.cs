/*
 * Drives the option-trading login window: it lists the trade servers that map to
 * BusiType.OPTION_T, restores saved operator/server pairs from Config/SystemSettings.xml, and
 * validates input before a synchronous login through TradeUtility. A login can finish on two
 * paths, the immediate result in HsButton_Click or the RspLoginNotify callback, and both update
 * CommonFields with the current operator. After an accepted login, SecondLoginOperate closes the
 * window and publishes follow-up events. The needMsg flag links HsButton_Click to MsgHandle, which
 * also receives UserBase messages because the constructor subscribes this window to the event
 * aggregator.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Xml;
using HSUCF.Tools;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using HSUCF.WPF.Controls;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Linq;
using Prironor.Common;
using System.Resources;
using System.Collections.Generic;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// LoginOption.xaml 的交互逻辑
    /// </summary>
    public partial class LoginOption : HsWindow,HSUCF.WPF.Core.IHandle<UserBase>
    {
        private readonly int type;
             
        /// <summary>
        /// Trade servers whose SysType maps to OPTION_T, filled once by StockLoginWnd_Loaded and
        /// used as the server combo's items and for matching saved server keys.
        /// </summary>
        private ObservableCollection<ServerConfig> optionServerConfigs = new ObservableCollection<ServerConfig>();
        /// <summary>
        /// Saved operator/server pairs read by XmlReader, newest entry first; the list is not
        /// changed after loading.
        /// </summary>
        private ObservableCollection<Operator> _operatorList = new ObservableCollection<Operator>();
        /// <summary>
        /// Operator handed to CommonFields after login; it starts as the newest saved entry and is
        /// replaced or edited on the login paths.
        /// </summary>
        private Operator _operator = new Operator();

        public LoginOption()
        { }

        public LoginOption(int type)
        {
            this.type = type;
            var xmlReader1 = new HSXmlReader();
            xmlReader1.Load("Config/SystemSettings.xml");
            var xmlNode = xmlReader1.GetXmlNode("SystemSetting/Language",0);
            // Subscribing lets MsgHandle receive UserBase messages, including the one this window
            // publishes after its own login.
            UcfContext.EventAggregator.Subscribe(this);
            InitializeComponent();

            // Runs after InitializeComponent because it fills cmbCommunication, which exists only
            // once the XAML has been built.
            StockLoginWnd_Loaded();
            Loaded += LoginWnd_Loaded;

            // Removing before adding keeps at most one LoginCallBack of this instance attached;
            // HsWindow_Closed removes it again.
            ClientService.GetInstance().RspLoginNotify -= LoginCallBack;
            ClientService.GetInstance().RspLoginNotify += LoginCallBack;
        }

        #region 皮肤,语言处理

        private Dictionary<Uri, ResourceDictionary> skinDicts = new Dictionary<Uri, ResourceDictionary>();
 
        #endregion

        #region 界面处理
        /// <summary>
        /// 界面加载
        /// </summary>
        private void StockLoginWnd_Loaded()
        {
            //根据系统类型分别添加登录服务器
            foreach (var sc in ServerXmlConfig.GetInstance().TradeServer)
            {
                // Only option-trading servers are offered; servers of other system types are
                // skipped.
                if (sc.SysType.SystemType2BusiType() == BusiType.OPTION_T)
                {
                    optionServerConfigs.Add(sc);
                }
            }
            if (optionServerConfigs.Count > 0)
            {
                cmbCommunication.ItemsSource = optionServerConfigs;
                // The first option server is preselected; with none found, the combo keeps no
                // items and HsButton_Click later stops at the empty-server check.
                cmbCommunication.CheckedItem=optionServerConfigs[0];
            }
        }

        private void LoginWnd_Loaded(object sender, RoutedEventArgs e)
        {
            cmbOperator.Focus();
        }
        #endregion

        #region 窗口按钮
        /// <summary>
        /// 使窗口能够拖动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // The position is relative to gridTitle, so the check below passes only for presses
            // inside its bounds; for a 400x30 title, (120, 10) drags and (120, 45) does not.
            var point = e.GetPosition(gridTitle);
            if (e.LeftButton == MouseButtonState.Pressed
                && point.X >= 0 && point.X < gridTitle.ActualWidth
                && point.Y >= 0 && point.Y < gridTitle.ActualHeight)
            {
                // DragMove throws unless the left button is down, which is why the pressed state
                // is tested first.
                DragMove();
            }
        }
        #endregion

        #region xml
        /// <summary>
        ///  Xml设置读取
        /// </summary>
        private void XmlReader()
        {
            try
            {
                var xmlReader = new HSXmlReader();
                xmlReader.Load("Config/SystemSettings.xml");
                var linniNode = xmlReader.GetXmlNode("SystemSetting/OptionOperatorList", 0);
                var dimNode = xmlReader.GetXmlNode("SystemSetting/OptionServerList", 0);
                // OperatorList and OptionServerList are read as parallel lists: entry i of one
                // pairs with entry i of the other, as XmlWriter appends them together.
                if (linniNode.ChildNodes.Count > 0)
                {
                    // Iterating backwards puts the most recently appended pair first; saved A, B,
                    // C load as C, B, A, so C is preselected.
                    for (var i = linniNode.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        _operatorList.Add(new Operator()
                        {
                            OperatorNo = linniNode.ChildNodes[i].InnerText,
                            ServerKey=dimNode.ChildNodes[i].InnerText
                        });
                    }
                    _operator = _operatorList[0];
                }
                cmbOperator.DisplayColumnNames = "OperatorNo";
                cmbOperator.Key = "OperatorNo";
                cmbOperator.ItemsSource = _operatorList;
                cmbOperator.CheckedItem = _operator;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        ///  Xml设置写入
        /// </summary>
        private void XmlWriter()
        {
            // A pair already in the list loaded at startup is not written again; the check does
            // not see pairs written later in this session because _operatorList is not updated
            // here.
            if (_operatorList.FirstOrDefault(c => c.OperatorNo == cmbOperator.InnerText && c.ServerKey == ((ServerConfig)cmbCommunication.CheckedItem).ServerKey) != null)
                return;

            var uiReader = new HSXmlReader();
            uiReader.Load("" + AppDomain.CurrentDomain.BaseDirectory + "\\Config\\SystemSettings.xml");
            var linniNode = uiReader.GetXmlNode("SystemSetting/OptionOperatorList", 0);
            var linniEmlNode = uiReader.Document.CreateElement("OperatorNo");
            linniEmlNode.InnerText = cmbOperator.InnerText;
            // The operator number and its server key are appended to their lists in one call so
            // their indexes stay aligned for XmlReader.
            linniNode.AppendChild(linniEmlNode);

            var dimNode = uiReader.GetXmlNode("SystemSetting/OptionServerList", 0);
            var dimEmlNode = uiReader.Document.CreateElement("Server");
            dimEmlNode.InnerText = ((ServerConfig)cmbCommunication.CheckedItem).ServerKey;
            dimNode.AppendChild(dimEmlNode);

            uiReader.Save("" + AppDomain.CurrentDomain.BaseDirectory + "Config\\SystemSettings.xml");
        }
        #endregion


        #region 登录

        /// <summary>
        /// 点击登录后，登录动作
        /// </summary>
        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            string user = cmbOperator.InnerText;
            string password = HsSecureTextBox.Decode(this.txtPasswd.Value);
            // The button is dimmed while the attempt runs; each validation failure below restores
            // its opacity and purple background.
            btn.Opacity = 0.1;
            btn.Background = new SolidColorBrush(Colors.Gray);
            if (string.IsNullOrEmpty(user))
            {
                cmbOperator.Focus();
                msg.Content = "账号不能为空";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            if (string.IsNullOrEmpty(password))
            {
                txtPasswd.Focus();
                msg.Content = "密码不能为空";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            if (string.IsNullOrEmpty(txtCaptcha.Text))
            {
                txtCaptcha.Focus();
                msg.Content = "验证码不能为空";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            // The captcha must match the control's current value exactly, case included.
            if (txtCaptcha.Text != captcha.Value)
            {
                txtCaptcha.Focus();
                msg.Content = "验证码不正确";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            var selectTrdServer = (ServerConfig)cmbCommunication.CheckedItem;
            if (selectTrdServer == null)
            {
                cmbCommunication.Focus();
                msg.Content = "服务器不能为空";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            // The call only sends the request; ErrorNo 0 means it was accepted and the final
            // outcome may still arrive through LoginCallBack.
            var error = TradeUtility.getInstance().Login(cmbOperator.InnerText.Trim(), HsSecureTextBox.Decode(this.txtPasswd.Value), selectTrdServer.ServerKey);//同步发送登录
            if (error != null)
            {
                if (error.ErrorNo == 0)//登录已成功发出,只等响应了
                {
                    txtCaptcha.Focus();
                    hsProgressBar1.Visibility = Visibility.Visible;
                    msg.Content = "登录成功:正在加载账户信息...";

                    if (rememberName.IsChecked == true)//是否记住账号
                    {
                        XmlWriter();
                    }
                    // A new operator carries the account and server signed in with, so the first
                    // saved entry is left as it is. CommonFields receives the instance this window
                    // holds.
                    _operator = new Operator() { OperatorNo = cmbOperator.InnerText.Trim(), ServerKey = selectTrdServer.ServerKey };
                    CommonFields.UpdateCurrentTradeLoginOperator(_operator);

                    // Queues the window close and the main-window notice, then publishes the
                    // strategy-management update.
                    this.SecondLoginOperate(BusiType.OPTION_T);

                    // Cleared so that when MsgHandle receives the UserBase published below, it
                    // skips SecondLoginOperate, which has just run; MsgHandle then sets the flag
                    // back to true.
                    this.needMsg = false;
                    var user1 = TradeUtility.getInstance().getCurrentOptionOrStockUserBase(BusiType.OPTION_T);
                    UcfContext.EventAggregator.Publish(user1);
                }
                else//立即失败
                {
                    txtCaptcha.Focus();
                    msg.Content = error.ErrorInfo;
                    btn.Opacity = 1;
                    btn.Background = new SolidColorBrush(Colors.Purple);
                }
            }
        }

        #region 用户 操作

        /// <summary>
        /// Handles RspLoginNotify; the UI work is sent to the dispatcher because the controls it
        /// touches belong to the UI thread.
        /// </summary>
        public void LoginCallBack(UserBase user, TaskPoolNotice tpn, UserStatus status)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                      {
                                                                          // On failure the message from the task notice is
                                                                          // shown and the button restored; the window stays
                                                                          // open for another try.
                                                                          if (status == UserStatus.LoginFail)
                                                                          {
                                                                              txtCaptcha.Focus();
                                                                              msg.Content = tpn.CurrTaskMsg;
                                                                              btn.Opacity = 1;
                                                                              btn.Background = new SolidColorBrush(Colors.Purple);
                                                                          }

                                                                          if (status == UserStatus.LoginSucess)
                                                                          {
                                                                              txtCaptcha.Focus();
                                                                              //进度条
                                                                              hsProgressBar1.Visibility =
                                                                                  Visibility.Visible;
                                                                              msg.Content = "登录成功:正在加载账户信息...";

                                                                              // Saving the account here also reaches XmlWriter's
                                                                              // duplicate check, so a pair already saved is not
                                                                              // appended twice.
                                                                              if (rememberName.IsChecked == true) //是否记住账号
                                                                              {
                                                                                  XmlWriter();
                                                                              }

                                                                              // _operator is edited in place, so when it still
                                                                              // refers to the entry chosen in XmlReader, that list
                                                                              // item's OperatorNo changes too; its ServerKey is
                                                                              // kept.
                                                                              _operator.OperatorNo =
                                                                                  cmbOperator.InnerText.Trim();
                                                                              CommonFields
                                                                                  .UpdateCurrentTradeLoginOperator(
                                                                                      _operator);
                                                                          }
                                                                      }));
        }

        /// <summary>
        /// 进行二次登录操作
        /// </summary>
        /// <param name="BusiSopt"></param>
        private void SecondLoginOperate(BusiType BusiSopt)
        {
            // Only option trading has follow-up work; any other BusiType does nothing.
            if (BusiSopt == BusiType.OPTION_T)
            {
                // Closing and the main-window notice are queued with BeginInvoke, so they run
                // after the current handler returns rather than in the middle of it.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Close();
                    UcfContext.EventAggregator.Publish("loginInSuccess", false, null, "MainWndForHorizontalMenus");
                }));
                #region 触发策略管理页面改变操作
                // The strategy-management page is sent "-1" and the same value is stored for
                // AutoArbitrageStatu, both before the queued close runs.
                UcfContext.EventAggregator.Publish<string>("-1", false, "LoginSuccess", "StrategicManagementViewModel");
                CommonFields.SaveConfig("AutoArbitrageStatu", "-1");
                #endregion
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 订阅登录用户账户信息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(UserBase value, string srcHandleID = null)
        {
           // Commission data is requested for every UserBase received, whether or not
           // SecondLoginOperate runs.
           TradeUtility.getInstance().QryQuoteCommissionByUser(value);
            if (this.needMsg)
            {
                // Runs for users published elsewhere; after this window's own login needMsg is
                // false, so the second call is skipped once.
                this.SecondLoginOperate(value.BusiType);
            }
            this.needMsg = true;
        }

        /// <summary>
        /// True by default; cleared only in HsButton_Click just before publishing the logged-in
        /// user.
        /// </summary>
        private bool needMsg = true;

        #region 验证码

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the operator combo from the saved settings and preselects the newest saved
            // operator.
            XmlReader();
        }

        private void captha_Click(object sender, RoutedEventArgs e)
        {
            captcha.Refresh();
        }
        /// <summary>
        /// 验证码回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement element = e.OriginalSource as UIElement;

            // Enter on a button is left to the button; on any other element it moves focus to the
            // next control instead of reaching the default handling.
            if (!(element is HsButton))
            {
                if (e.Key == Key.Return)
                {
                    e.Handled = true;
                    element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
        #endregion


        private void cmbOperator_TextChanged(object sender, TextChangedEventArgs e)
        {
            msg.Content = "";
            // With no option servers loaded there is nothing to select, so only the message is
            // cleared.
            if (optionServerConfigs.Count > 0)
            {
                for (var i = 0; i < _operatorList.Count; i++)
                {
                    // The first saved entry whose number equals the trimmed text decides the
                    // server; "  A1 " matches a saved "A1".
                    if (_operatorList[i].OperatorNo == cmbOperator.InnerText.Trim())
                    {
                        var linniServer = optionServerConfigs.ToList().Find(item => item.ServerKey == _operatorList[i].ServerKey);
                        // A matching operator whose saved server is no longer an option server
                        // leaves the current selection as it is.
                        if (linniServer!=null)
                        {
                            cmbCommunication.CheckedItem = linniServer;
                        }
                        return;
                    }
                }
                // Text that matches no saved operator resets the selection to the first option
                // server.
                cmbCommunication.CheckedItem = optionServerConfigs[0];
            }
        }

        private void txtPasswd_TextChanged(object sender, EventArgs e)
        {
            msg.Content = "";
        }

        private void txtCaptcha_TextChanged(object sender, TextChangedEventArgs e)
        {
            msg.Content = "";
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void HsWindow_Closed(object sender, EventArgs e)
        {
            // Detaches the login callback so notices after closing no longer reach this window's
            // controls.
            ClientService.GetInstance().RspLoginNotify -= LoginCallBack;
        }


    }
}
