/*
 * Login window for the stock trading account. On construction it subscribes to the event
 * aggregator under currentHandleId and attaches LoginCallBack to the client service's login
 * response. On load, one handler fills the server combo with trade servers whose system type maps
 * to stock, and XmlReader fills the remembered operator list. HsButton_Click checks the inputs and
 * captcha, then calls SecLogin. On success it optionally saves the operator and server pair,
 * records the operator, broadcasts success to the trading views and closes. needMsg lets MsgHandle
 * skip the UserBase message this window publishes itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using HSUCF.Tools;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// StockLoginOption.xaml 的交互逻辑
    /// </summary>
    public partial class StockLoginOption : HsWindow, IHandle<UserBase>
    {
        /// <summary>
        /// Used both as this window's subscription id and as the source id on messages it
        /// publishes.
        /// </summary>
        public static readonly string currentHandleId = "StockLoginOption";

        // 保存操作员账号列表
        private readonly ObservableCollection<Operator> OperatorList=new ObservableCollection<Operator>();

        //选择的服务器Key
        private Operator CurrentOperator=new Operator();

        /// <summary>
        /// Stock trade servers, filled on Loaded. Index 0 is the default choice that
        /// cmbOperator_TextChanged falls back to.
        /// </summary>
        ObservableCollection<ServerConfig> stockServerConfigs = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// Cleared just before this window publishes its own UserBase, so if that message reaches
        /// MsgHandle, it only resets the flag instead of calling SecondLoginOperate again.
        /// </summary>
        private bool needMsg = true;  //是否需要处理消息

        public StockLoginOption()
        {
            //订阅消息
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);

            HSXmlReader sXmlReader = new HSXmlReader();
            sXmlReader.Load("Config/SystemSettings.xml");
            sXmlReader.GetXmlNode("SystemSetting/Language", 0);
            InitializeComponent();

            this.Loaded += StockLoginWnd_Loaded;

            // Delegates with the same target and method compare equal, so removing first leaves
            // exactly one attachment of this handler.
            ClientService.GetInstance().RspLoginNotify -= new Action<UserBase, Prironor.Business.Core.Services.Detail.TaskPoolNotice, UserStatus>(this.LoginCallBack);
            ClientService.GetInstance().RspLoginNotify += new Action<UserBase, Prironor.Business.Core.Services.Detail.TaskPoolNotice, UserStatus>(this.LoginCallBack);
        }

        private void StockLoginWnd_Loaded(object sender, RoutedEventArgs e)
        {
            cmbOperator.Focus();
            //获取权证的服务器
            foreach (ServerConfig sc in ServerXmlConfig.GetInstance().TradeServer)
            {
                if (ExTool.SystemType2BusiType(sc.SysType) == BusiType.BUSI_STOCK)
                {
                    stockServerConfigs.Add(sc);
                }
            }
            // With no stock server the combo gets no items, and cmbOperator_TextChanged skips
            // choosing a server.
            if (stockServerConfigs.Count > 0)
            {
                cmbCommunication.ItemsSource = stockServerConfigs;
                cmbCommunication.CheckedItem = stockServerConfigs[0];
            }
        }

        //窗体移动事件
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var position = e.GetPosition(gridTitle);
            // Positions are relative to gridTitle, so only presses inside the title grid drag the
            // window.
            if (e.LeftButton == MouseButtonState.Pressed && position.X >= 0 && position.X < gridTitle.ActualWidth && position.Y >= 0 && (position.Y < gridTitle.ActualHeight))
            {
                DragMove();
            }
        }

        /// <summary>
        /// 读取请求头配置文件内容
        /// </summary>
        private void XmlReader()
        {
            // Operators and servers are parallel child lists paired by position. Each operator at
            // index i takes server child i, so the server list needs at least as many children.
            // They are read last to first: children A, B, C give the list C, B, A, making C, the
            // most recently appended, the default.
            try
            {
                HSXmlReader xmlReader = new HSXmlReader();
                xmlReader.Load("Config/SystemSettings.xml");

                //读取 “账号列表”
                XmlNode optNode = xmlReader.GetXmlNode("SystemSetting/StockOperatorList", 0);
                XmlNode serverNode = xmlReader.GetXmlNode("SystemSetting/StockServerList", 0);
                // With no saved operators, CurrentOperator stays the empty Operator from field
                // initialisation.
                if (optNode.ChildNodes.Count > 0)
                {
                    for (int i = optNode.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        OperatorList.Add(new Operator()
                        {
                            OperatorNo = optNode.ChildNodes[i].InnerText,
                            ServerKey = serverNode.ChildNodes[i].InnerText
                        });
                    }
                    CurrentOperator = OperatorList[0];
                }
                // The combo displays and keys its items by OperatorNo.
                cmbOperator.DisplayColumnNames = "OperatorNo";
                cmbOperator.Key = "OperatorNo";
                cmbOperator.ItemsSource = OperatorList;
                cmbOperator.CheckedItem = CurrentOperator;
          
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存请求头配置文件
        /// </summary>
        private void XmlWriter()
        {
            // Returns early only when this exact operator and server pair is already saved; the
            // same operator with another server is appended as a new pair. The cast relies on a
            // server being checked, which HsButton_Click verifies before login.
            if (OperatorList.FirstOrDefault(c => c.OperatorNo == cmbOperator.InnerText && c.ServerKey == ((ServerConfig)cmbCommunication.CheckedItem).ServerKey) != null)
                return;
            HSXmlReader xmlReader = new HSXmlReader();
            xmlReader.Load(AppDomain.CurrentDomain.BaseDirectory + @"\Config\SystemSettings.xml");
            XmlNode optNode = xmlReader.GetXmlNode("SystemSetting/StockOperatorList", 0);
            // The operator and server elements are appended at the ends of their lists, which
            // keeps the pairing by position that XmlReader relies on.
            XmlNode node = xmlReader.Document.CreateElement("OperatorNo");
            node.InnerText = cmbOperator.InnerText;
            optNode.AppendChild(node);

            XmlNode serverNode = xmlReader.GetXmlNode("SystemSetting/StockServerList", 0);
            XmlNode serverNomalNode = xmlReader.Document.CreateElement("Server");
            serverNomalNode.InnerText = ((ServerConfig)cmbCommunication.CheckedItem).ServerKey;
            serverNode.AppendChild(serverNomalNode);

            xmlReader.Save(AppDomain.CurrentDomain.BaseDirectory + @"Config\SystemSettings.xml");
        }

        /// <summary>
        /// The button is dimmed and greyed while login runs. Each validation exit and each failure
        /// restores opacity 1 and purple. Checks run in this order: account, password, captcha
        /// present, captcha matching, server chosen. Each failure focuses its field.
        /// </summary>
        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            string operatorNo = cmbOperator.InnerText;
            // The password box holds an encoded value; Decode turns it back into plain text for
            // the login call.
            string password =HsSecureTextBox.Decode(this.txtPasswd.Value);
            btn.Opacity = 0.1;
            btn.Background = new SolidColorBrush(Colors.Gray);
            #region 输入检测
            //输入检测
            if (string.IsNullOrEmpty(operatorNo))
            {
                cmbOperator.Focus();
                msg.Content = "账号不能为空";
                btn.Opacity = 1;
                btn.Background= new SolidColorBrush(Colors.Purple);
                return;
            }
            if (String.IsNullOrEmpty(password))
            {
                txtPasswd.Focus();
                msg.Content = "密码不能为空";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            if (string.IsNullOrEmpty(this.txtCaptcha.Text))
            {
                txtCaptcha.Focus();
                msg.Content = "验证码不能为空";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            // string.Equals is ordinal, so the typed text must match exactly, case included.
            if (!txtCaptcha.Text.Equals(captcha.Value))
            {
                txtCaptcha.Focus();
                msg.Content = "验证码不正确";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }

            ServerConfig selectedServerConfig = (ServerConfig)cmbCommunication.CheckedItem;
            if (selectedServerConfig == null)
            {
                cmbCommunication.Focus();
                msg.Content = "请选择服务器";
                btn.Opacity = 1;
                btn.Background = new SolidColorBrush(Colors.Purple);
                return;
            }
            // Set before the login call, so both this method and LoginCallBack record the pair
            // that was entered.
            CurrentOperator = new Operator() { OperatorNo = operatorNo, ServerKey = selectedServerConfig.ServerKey };
            // A null result leaves the window unchanged, with the button still dimmed.
            CommonErrorInfo rspErrorInfo = TradeUtility.getStockInstance().SecLogin(operatorNo, password, selectedServerConfig.ServerKey);
            if (rspErrorInfo != null)
            {
                // ErrorNo 0 means success; any other value shows ErrorInfo.
                if (rspErrorInfo.ErrorNo == 0)
                {
                    txtCaptcha.Focus();
                    hsProgressBar1.Visibility = Visibility.Visible;
                    msg.Content = "登录成功:正在加载账户信息...";

                    if (rememberName.IsChecked == true)
                    {
                        XmlWriter();
                    }

                    // The operator is recorded before SecondLoginOperate broadcasts success to the
                    // buy, sell and main-window view models and closes this window.
                    CommonFields.UpdateCurrentSecTradeLoginOperator(CurrentOperator);
                    SecondLoginOperate(BusiType.BUSI_STOCK);

                    // Set after SecondLoginOperate, so only the UserBase publish that follows is
                    // skipped in MsgHandle.
                    needMsg = false;    //手动处理消息 
                    UserBase ub = TradeUtility.getInstance().getCurrentOptionOrStockUserBase(BusiType.BUSI_STOCK);
                    UcfContext.EventAggregator.Publish(ub, true, null);
                }
                else
                {
                    txtCaptcha.Focus();
                    msg.Content = rspErrorInfo.ErrorInfo;
                    btn.Opacity = 1;
                    btn.Background = new SolidColorBrush(Colors.Purple);
                }
            }
            #endregion

        }

        /// <summary>
        /// 登录成功后弹出子账户面板
        /// </summary>
        /// <param name="BusiSopt"></param>
        private void SecondLoginOperate(Prironor.DataModel.Common.BusiType BusiSopt)
        {
            if (BusiSopt == Prironor.DataModel.Common.BusiType.BUSI_STOCK)
            {
                UcfContext.EventAggregator.Publish("loginStockSuccess", false, currentHandleId, "BuyInStockViewModel");
                UcfContext.EventAggregator.Publish("loginStockSuccess", false, currentHandleId, "SellOutStockViewModel");
                UcfContext.EventAggregator.Publish("loginStockSuccess", false, null, "MainWndForHorizontalMenus");

                Close();
            }
        }

        /// <summary>
        /// Marshals to the application dispatcher, so controls are touched on the UI thread
        /// whichever thread raises the notification.
        /// </summary>
        public void LoginCallBack(UserBase user, Prironor.Business.Core.Services.Detail.TaskPoolNotice tpn, UserStatus status)
        {
            Application.Current.Dispatcher.BeginInvoke(
            new Action(
                () =>
                {
                    // Failure shows the task message and restores the button. Success repeats
                    // HsButton_Click's remember-and-record steps and shows progress. Any other
                    // status does nothing.
                    if (status == UserStatus.LOGIN_FAIL)
                    {
                        this.txtCaptcha.Focus();
                        msg.Content = tpn.CurrTaskMsg;
                        btn.Opacity = 1;
                        btn.Background = new SolidColorBrush(Colors.Purple);
                    }
                    else if (status == UserStatus.LOGIN_SUCCESS)
                    {
                        if (rememberName.IsChecked == true)
                        {
                            XmlWriter();
                        }
                        CommonFields.UpdateCurrentSecTradeLoginOperator(CurrentOperator);
                        hsProgressBar1.Visibility = Visibility.Visible;
                        this.txtCaptcha.Focus();
                        msg.Content = "登录成功:正在加载行情数据...";
                    }
                }), new object[] {});
            
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the operator combo; StockLoginWnd_Loaded fills the server combo separately.
            XmlReader();
        }

        private void HsWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement uiElement = e.OriginalSource as UIElement;
            // Enter on any element other than a button moves focus to the next control instead of
            // submitting; Enter on a button is left to the button.
            if (!(uiElement is HsButton) && e.Key == Key.Return)
            {
                e.Handled = true;
                uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private void cmbOperator_TextChanged(object sender, TextChangedEventArgs e)
        {
            msg.Content = "";
            // When the trimmed text matches a saved operator, selects that operator's server if it
            // is still a stock server. If the server is gone, the current choice stays. With no
            // matching operator, it falls back to the first server.
            if (stockServerConfigs.Count > 0)
            {
                for (int i = 0; i < OperatorList.Count; ++i)
                {
                    if (OperatorList[i].OperatorNo == cmbOperator.InnerText.Trim())
                    {
                        var serverConfig = stockServerConfigs.ToList().Find((item) => {
                            return item.ServerKey == OperatorList[i].ServerKey;
                        });
                        if (serverConfig!=null)
                        {
                            cmbCommunication.CheckedItem = serverConfig;
                        }
                       
                        return;
                    }
                }
                cmbCommunication.CheckedItem = stockServerConfigs[0];
            }
        }

        private void captha_Click(object sender, MouseButtonEventArgs e)
        {
            // Makes a new captcha; the typed text must then match the new value.
            this.captcha.Refresh();
        }

        private void txtPasswd_TextChanged(object sender, EventArgs e)
        {
            this.msg.Content = "";
        }

        private void txtCaptcha_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.msg.Content = "";
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void close_Click(object sender, RoutedEventArgs e)
        {
            // Sends 0 to the options trading view model under this window's handle id before
            // closing.
            UcfContext.EventAggregator.Publish<int>(0, false, currentHandleId, "OptionsTradingViewModel");

            Close();
        }

        /// <summary>
        /// Runs on the UI thread. It either calls SecondLoginOperate for the message's business
        /// type, which for stock broadcasts success and closes the window, or, if needMsg was
        /// cleared, swallows this one message and sets the flag again.
        /// </summary>
        public void MsgHandle(UserBase value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke(
            new Action(
                () =>
                {
                    if (needMsg)
                    {
                        SecondLoginOperate(value.BusiType);
                    }
                    else
                    {
                        needMsg = true;
                    }
                }), new object[] { });
        }

        private void HsWindow_Closed(object sender, EventArgs e)
        {
            // Detaching by an equal delegate stops the closed window from receiving login
            // notifications.
            ClientService.GetInstance().RspLoginNotify -= new Action<UserBase, Prironor.Business.Core.Services.Detail.TaskPoolNotice, UserStatus>(this.LoginCallBack);
        }
    }
}
