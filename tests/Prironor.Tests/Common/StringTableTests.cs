using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Xunit;

namespace Prironor.Tests.Common
{
    public class StringTableTests
    {
        [Fact]
        public void KeysResolveAndFormatTextsTakeTheirArguments()
        {
            Assert.Equal("交易连接超时", ResourceUtility.LoadString("strTradeConnectTimeOut"));
            Assert.Equal(string.Empty, ResourceUtility.LoadString("no.such.key"));
            // strTradeInfo is formatted with 12 values in TradeOrderMgr
            string line = string.Format(ResourceUtility.LoadString("strTradeInfo"), "T1", "IO2406-C-3500", "买入", "开仓", 2, 2, 10.5, 7, "已成", 93000, "投机", "1001");
            Assert.Contains("IO2406-C-3500", line);
            Assert.Contains("1001", line);
        }

        [Fact]
        public void OrderCodesShowAsTextAndNamesMapBack()
        {
            Assert.Equal("买入", EntrustConverter.GetBs('1'));
            Assert.Equal("平今", EntrustConverter.GetKp('4'));
            Assert.Equal(string.Empty, EntrustConverter.GetKp('\0'));
            Assert.Equal("已撤", EntrustConverter.GetStatus('6'));
            Assert.Equal('A', EntrustConverter.GetKpFromName(EntrustConverter.GetKp('A')));
            Assert.Equal('1', EntrustConverter.GetHedgybyName("套保"));
            // unknown codes are shown as the code itself
            Assert.Equal("Z", EntrustConverter.GetHedge('Z'));
        }
    }
}
