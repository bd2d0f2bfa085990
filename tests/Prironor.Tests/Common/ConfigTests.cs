/*
 * Checks the shipped configuration files and the config classes that read them. One test loads the
 * shipped server list and checks that the option trade server names a quote server present in the
 * list, that a command server keyed "cmd" exists, and that every server of every list points at
 * the local machine. Another copies the shipped client config into a fresh temp folder, so saving
 * never touches the shipped file, then reads values, changes two settings, saves and reads them
 * back through a second ConfigManager. The last checks GetYTE's day count and its floor at zero.
 */
using System;
using System.IO;
using System.Linq;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Tests.Common
{
    public class ConfigTests
    {
        /// <summary>
        /// Resolves a file under the Config folder of the running assembly's base directory, where
        /// the build output keeps its copy of each shipped file.
        /// </summary>
        private static string Shipped(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", file);
        }

        [Fact]
        public void ShippedServerListsPointAtThisMachine()
        {
            ServerXmlConfig cfg = ServerXmlConfig.Load(Shipped("ServerConfig.xml"));
            ServerConfig opt = cfg.TradeServer.First(s => s.ServerKey == "opt");
            Assert.Equal(SystemType.SysUfxOpt, opt.SysType);
            Assert.Equal("hq", opt.QuoteKey);
            Assert.Contains(cfg.QuoteServer, s => s.ServerKey == opt.QuoteKey);
            Assert.Contains(cfg.CmdServer, s => s.ServerKey == "cmd");
            // Every server list is joined so that a single assertion covers trade, quote, extended
            // quote, historical quote and command servers alike.
            var all = cfg.TradeServer.Concat(cfg.QuoteServer).Concat(cfg.ExtQuoteServer).Concat(cfg.HisQuoteServer).Concat(cfg.CmdServer);
            Assert.All(all, s => Assert.StartsWith("127.0.0.1:", s.IP));
        }

        [Fact]
        public void ClientSettingsAreReadAndSavedBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "prironor-cfg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "ClientConfig.xml");
            File.Copy(Shipped("ClientConfig.xml"), path);

            ConfigManager cfg = new ConfigManager(path);
            Assert.Equal(0.03, cfg.OptionIndexConfig.RiskFreeRate);
            Assert.Equal(3, cfg.OptionIndexConfig.FloatTop);
            Assert.Equal(4, cfg.FundConfig.Groups.Find(g => g.BusiType == BusiType.BusiSopt).Fields.Count);
            // 撤单上限 "全部" 行对所有交易所生效
            var limit = cfg.WithdrawLimitConfig.WithdrawLimitConfigInfos.Single();
            // The single withdraw-limit row must count as covering all exchanges, while another
            // exchange type must not.
            Assert.True(cfg.IsAllExsits(limit.ExchangeType));
            Assert.False(cfg.IsAllExsits("F4"));

            object changed = null;
            cfg.ConfigChangeNofity += o => { if (o is BizConfig) changed = o; };
            cfg.BizConfig.TradeAtOnceRiskPrompt = false;
            cfg.AccountConfig.SetAccountRemark("op1", "1001", "主账户");
            // One SaveSystemSetting call is expected to persist both the business and the account
            // change and to raise ConfigChangeNofity with the BizConfig itself.
            cfg.SystemConfig.SaveSystemSetting();
            Assert.Same(cfg.BizConfig, changed);

            ConfigManager again = new ConfigManager(path);
            Assert.False(again.BizConfig.TradeAtOnceRiskPrompt);
            Assert.Equal("主账户", again.AccountConfig.GetAccountRemark("op1", "1001"));
            // An account with no stored remark reads back as an empty string, not null.
            Assert.Equal(string.Empty, again.AccountConfig.GetAccountRemark("op1", "1002"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RemainingDaysCountCalendarDaysAndStopAtZero()
        {
            OptionIndexConfig cfg = new OptionIndexConfig();
            // Dates are yyyyMMdd integers; this pair is 30 calendar days apart, and an end before
            // the start gives 0 rather than a negative count.
            Assert.Equal(30, cfg.GetYTE(20240101, 20240131));
            Assert.Equal(0, cfg.GetYTE(20240201, 20240131));
        }
    }
}
