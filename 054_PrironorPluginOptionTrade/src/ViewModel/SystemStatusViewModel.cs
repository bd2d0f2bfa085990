/*
 * Builds the rows of the system status list: application version, process start time and run
 * directory, then one row per logged-in account with its trade server and connection state, then
 * one row per distinct quote server entry. Loading clears both collections and rebuilds them in
 * that order. TradeStation fills QuoteStationSet while it walks the accounts, so QuoteStation must
 * run after it. Calling either method on its own appends rows without clearing anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.OptionTrade.ViewModel
{
    /// <summary>
    /// 系统信息 VM 层
    /// </summary>
    public class SystemStatusViewModel
    {
        public ObservableCollection<SystemStatusInfo> SystemStatusList { set; get; }
        /// <summary>
        /// Quote rows are keyed by IP plus connection text, so accounts sharing a quote server with
        /// the same status collapse into one row. HashSet promises no enumeration order.
        /// </summary>
        private HashSet<string> QuoteStationSet;


        public SystemStatusViewModel()
        {
            this.SystemStatusList = new ObservableCollection<SystemStatusInfo>();
            this.QuoteStationSet = new HashSet<string>();
            // The list is populated as soon as the view model is constructed.
            Loading();
        }


        public void Loading()
        {
            // Both collections are emptied first so that a repeated Loading does not duplicate
            // rows.
            SystemStatusList.Clear();
            QuoteStationSet.Clear();     //清空行情站点

            SystemStatusList.Add(new SystemStatusInfo(ResourceUtility.LoadString("SystemStatus_ApplicationVersion"), string.Format("PBOX.FUT  {0}  Release Build",PBoxContext.AppVersion)));    //应用软件版本
            SystemStatusList.Add(new SystemStatusInfo(ResourceUtility.LoadString("SystemStatus_StartTime"), System.Diagnostics.Process.GetCurrentProcess().StartTime.ToString("yyyy-MM-dd HH:mm:ss")));      //程序启动时间
            SystemStatusList.Add(new SystemStatusInfo(ResourceUtility.LoadString("SystemStatus_RunningPath"), AppDomain.CurrentDomain.BaseDirectory));     //程序运行目录
            // TradeStation fills QuoteStationSet, which QuoteStation reads, so this order is
            // required.
            TradeStation();
            QuoteStation();
        }


        /// <summary>
        /// 交易站点
        /// </summary>
        public void TradeStation()
        {
            List<UserBase> userList =ClientService.GetInstance().GetAllLoginUser();    //获取所有已登录账号

            ObservableCollection<ServerConfig> tradeServerConfig = ConfigManager.GetInstance().ServerXmlConfig.TradeServer;    //  获取所有交易站点 配置
            ObservableCollection<ServerConfig> quoteServerConfig = ConfigManager.GetInstance().ServerXmlConfig.QuoteServer;       //  获取所有行情站点 配置

            // The counter lets only the first account's row carry the group label.
            int i = 0;
            foreach (UserBase user in userList)
            {
                // The account is matched to its trade server by ServerKey, and the first match
                // wins.
                ServerConfig tradeServer = tradeServerConfig.Where(p => p.ServerKey == user.ServerKey).FirstOrDefault();
                string name = tradeServer.Name;
                string IP = tradeServer.IP;
                string apiStatus = ClientService.GetInstance().GetApiConnectStatus(user) == ApiStatus.Logined ? "\t" + ResourceUtility.LoadString("SystemStatus_Connected") + "\t" : "\t" + ResourceUtility.LoadString("SystemStatus_Disconnected") + "\t";
                string result = $"{user.AccountID},\t{user.AccountName}\t";
                // For example, the value becomes
                // "AccountID,\tAccountName\t\tName\tIP\t\tConnected\t", with tab padding used to
                // align the columns.
                string Name = $"{result}\t{name}\t{IP}\t{apiStatus}";
                if (i == 0)
                {
                    SystemStatusList.Add(new SystemStatusInfo(ResourceUtility.LoadString("SystemStatus_UserStation"), Name));   //用户站点
                }
                else
                {
                    SystemStatusList.Add(new SystemStatusInfo("", Name));
                }

                // Quote connectivity is checked per account, apart from the trade API status.
                string stationStatus = ClientService.GetInstance().GetHQApiStatus(user) ? "\t" + ResourceUtility.LoadString("SystemStatus_Connected") + "\t" : "\t" + ResourceUtility.LoadString("SystemStatus_Disconnected") + "\t";
                // The quote server is reached through the trade server's QuoteKey. When no quote
                // configuration matches, no quote entry is added.
                ServerConfig quoteServer = quoteServerConfig.FirstOrDefault(p => p.ServerKey == tradeServer.QuoteKey);
                if (quoteServer != null)
                {
                    QuoteStationSet.Add(quoteServer.IP + stationStatus);   //添加行情站点
                }
                i++;
            }
        }

        /// <summary>
        /// 行情站点
        /// </summary>
        public void QuoteStation()
        {
            int i = 0;
            foreach (string name in QuoteStationSet)
            {
                // The label appears only on the first quote row, and later rows leave it empty.
                if (i == 0)
                {
                    SystemStatusList.Add(new SystemStatusInfo(ResourceUtility.LoadString("SystemStatus_QuotationStation"), name));    //行情站点
                }
                else
                {
                    SystemStatusList.Add(new SystemStatusInfo("", name));
                }
                i++;
            }
        }

    }
}
