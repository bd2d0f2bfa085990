/*
 * Checks how ServerConfig turns its string parameters into typed settings. Config builds a config
 * holding one parameter, and each test reads it back through the matching getter.
 */
using Prironor.DataModel.Common;
using Xunit;

namespace Prironor.Tests.DataModel
{
    public class ServerConfigExTests
    {
        private static ServerConfig Config(string key, string value)
        {
            var cfg = new ServerConfig();
            cfg.AddParams(key, value);
            return cfg;
        }

        [Fact]
        public void SystemCodeGivesTheSystemAndTheBusinessLineTheTradeJobsTest()
        {
            var cfg = Config("SystemType", "2");

            // The trade API manager picks its implementation by SystemType.Futu; the fund service by BusiType.COMMON_FUTU.
            Assert.Equal(SystemType.Futu, cfg.GetSystemType());
            Assert.Equal(BusiType.COMMON_FUTU, cfg.GetBusinType());
            // System code "3" maps to the securities business line, while "2" maps to the futures
            // line.
            Assert.Equal(BusiType.COMMON_SECU, Config("SystemType", "3").GetBusinType());
        }

        [Fact]
        public void UnlistedSystemCodeFallsToTheUnknownBusinessLine()
        {
            // A code outside the known list gives BusiUnknow rather than throwing.
            Assert.Equal(BusiType.BusiUnknow, Config("SystemType", "Z").GetBusinType());
        }

        [Fact]
        public void BlankEntrustTypeDefaultsToSevenElseTheFirstCharacterCounts()
        {
            // A blank value falls back to '7'. Otherwise only the first character is taken, so
            // "81" gives '8'.
            Assert.Equal('7', Config("EntrustType", " ").GetEntrustType());
            Assert.Equal('8', Config("EntrustType", "81").GetEntrustType());
        }

        [Fact]
        public void TradeCalcNeedsExactTrueWhileTellerModeIgnoresCase()
        {
            var cfg = Config("TradeCalc", "true");
            cfg.AddParams("TellerMode", "true");

            // GetTradeCalc rejects the lowercase "true" that GetTellerMode accepts.
            Assert.False(cfg.GetTradeCalc());
            Assert.True(cfg.GetTellerMode());
        }
    }
}
