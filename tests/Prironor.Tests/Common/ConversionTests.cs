using System;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Xunit;

namespace Prironor.Tests.Common
{
    public class ConversionTests
    {
        [Fact]
        public void DatesAndTimesConvertBothWays()
        {
            DateTime d = Util.IntToDate(20240229);
            Assert.Equal(new DateTime(2024, 2, 29), d);
            Assert.Equal(20240301, d.AddDays(1).DateToInt());
            Assert.Equal(DateTime.MinValue, Util.IntToDate(0));
            DateTime t = Util.IntToDateTime(20240105, 93005);
            Assert.Equal(new DateTime(2024, 1, 5, 9, 30, 5), t);
            Assert.Equal(93005, Util.TimeToInt(t));
            Assert.Equal(20240105093005L, Util.TimeToLong(t));
            Assert.Equal(t, Util.LongToTime(20240105093005L));
            // 09:30:05 lies 5 s into its 1-minute bar and 1805 s into its hour
            Assert.Equal(5, Util.GetModTime(93005, 60));
            Assert.Equal(1805, Util.GetModTime(93005, 3600));
        }

        [Fact]
        public void CodesAndExchangesConvert()
        {
            Assert.Equal(new[] { "m2405", "m2409" }, "SP m2405&m2409".SplitCombCode());
            Assert.Equal(new[] { "IF2406", "IF2409" }, Util.SplitCombCode("IF2406&IF2409"));
            Assert.Equal("CFFEX", "F4".ExchangeIdToServer());
            Assert.Equal("F4", Util.ExchangeIdToLocal("CFFEX"));
            Assert.Equal("XSHG", Util.SelfTypeToH5("1"));
            Assert.Equal("2", "XSHE".H5TypeToSelf());
            Assert.Equal("XYZ", "XYZ".ExchangeIdToServer());
            Assert.Equal(2, Util.GetNumOfDigits(0.05));
            Assert.Equal(3.45, Util.RoundByTick(3.4471, 0.05));
            Assert.True(ExchangeConvert.IsSupportCloseToday("F3"));
            Assert.False(ExchangeConvert.IsSupportCloseToday("F4"));
            Assert.Equal("中金所", ExchangeConvert.GetExchangeTypeAbbrName("F4"));
            Assert.Equal("000300", ExchangeConvert.GetUnderlyingTypeName("F4", "IO"));
        }

        [Fact]
        public void PasswordsEncryptAndDecrypt()
        {
            string cipher = "Ab123456".Encrypt();
            Assert.NotEqual("Ab123456", cipher);
            Assert.Equal("Ab123456", Util.Decrypt(cipher));
            // a value that was never encrypted comes back as it is
            Assert.Equal("plain", "plain".Decrypt());
        }

        [Fact]
        public void OrderKeysSortByDayTimeAndNumberAndMatchTheOrderCacheKey()
        {
            var a = new BusinessOrderKey("1001", 93000, 5, 20240105);
            var b = new BusinessOrderKey("1001", 93001, 2, 20240105);
            var c = new BusinessOrderKey("1001", 80000, 1, 20240108);
            Assert.True(a < b);
            Assert.True(b.CompareTo(c) < 0);
            Assert.Equal(a, new BusinessOrderKey("1001", 93000, 5, 20240105));
            Assert.Equal("1001-5", a.GetOrderKey());
        }

        [Fact]
        public void RefCounterReleasesOnLastUse()
        {
            var counter = new RefCounterMgr();
            Assert.False(counter.Increment("IF2406"));
            Assert.True(counter.Increment("IF2406"));
            Assert.False(counter.Decrement("IF2406"));
            Assert.True(counter.IsAlreadyUsed("IF2406"));
            Assert.True(counter.Decrement("IF2406"));
            Assert.False(counter.IsAlreadyUsed("IF2406"));
        }
    }
}
