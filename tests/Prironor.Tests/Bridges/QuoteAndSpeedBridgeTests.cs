using System;
using System.IO;
using System.Reflection;
using System.Threading;
using CLRHSInsTraderApi;
using HSInsSDK;
using OBVITIX;
using SolsaRio;
using Xunit;

namespace Prironor.Tests.Bridges
{
	public class QuoteAndSpeedBridgeTests
	{
		static int port = 17500;
		static string NewFront() => "tcp://127.0.0.1:" + Interlocked.Increment(ref port);

		[Fact]
		public void SubscribedQuoteComesBackThroughMdSpiAndOthersDoNot()
		{
			string front = NewFront();
			var spi = DispatchProxy.Create<CCLRHSInsMdSpi, SpiRecorder>();
			var recorder = (SpiRecorder)(object)spi;
			var api = new CSolsaRio("adpt_test", Path.GetTempPath());
			api.RegisterSpi(spi);
			api.RegisterFront(front);
			unsafe { Assert.Equal(0, api.Init(new CSHSInsConfigField(), null)); }
			recorder.Next(nameof(CCLRHSInsMdSpi.OnFrontConnected));

			api.ReqDepthMarketDataSubscribe(new[] { new CSHSInsReqDepthMarketDataField { ExchangeID = "F1", InstrumentID = "IF2501" } }, 1, 99);
			Assert.True((bool)recorder.Next(nameof(CCLRHSInsMdSpi.OnRspDepthMarketDataSubscribe))[2]);

			var gateway = SimGateway.ForFront(front);
			gateway.PublishQuote(new GwQuote { ExchangeID = "F1", InstrumentID = "IF2502", LastPrice = 1 });
			gateway.PublishQuote(new GwQuote { ExchangeID = "F1", InstrumentID = "IF2501", LastPrice = 3650.2, BidPrice = 3650, AskPrice = 3650.4 });
			var quote = (CSHSInsDepthMarketDataField)recorder.Next(nameof(CCLRHSInsMdSpi.OnRtnDepthMarketData))[0];
			Assert.Equal("IF2501", quote.InstrumentID);
			Assert.Equal(3650.4, quote.AskPrice1);
			api.ReleaseApi();
		}

		[Fact]
		public void SpeedOrderFillsWithoutResponseAndRejectComesAsErrorResponse()
		{
			string front = NewFront();
			var spi = DispatchProxy.Create<CSHSTradeSpi, SpiRecorder>();
			var recorder = (SpiRecorder)(object)spi;
			var api = new CSHSTradeApi("test");
			api.RegisterSpi(spi);
			api.RegisterFront(front);
			Assert.Equal(0, api.Init("", "", "", "", ""));
			recorder.Next(nameof(CSHSTradeSpi.OnFrontConnected));
			api.ReqUserLogin(new CSHSReqUserLoginField { AccountID = "2001", Password = "pw" }, 1);
			Assert.Equal(0, ((CSHSRspInfoField)recorder.Next(nameof(CSHSTradeSpi.OnRspUserLogin))[1]).ErrorID);
			SimGateway.ForFront(front).PublishQuote(new GwQuote { ExchangeID = "SH", InstrumentID = "10000001", LastPrice = 0.5, BidPrice = 0.49, AskPrice = 0.51 });

			api.ReqOrderInsert(new CSHSReqOrderInsertField { ExchangeID = "SH", InstrumentID = "10000001", Direction = '1', OffsetFlag = '1', OrderCommand = "23", OrderVolume = 3 }, 2);
			Assert.Equal('2', ((OBVITIX.CSHSOrderField)recorder.Next(nameof(CSHSTradeSpi.OnRtnOrder))[0]).OrderStatus);
			var trade = (OBVITIX.CSHSTradeField)recorder.Next(nameof(CSHSTradeSpi.OnRtnTrade))[0];
			Assert.Equal(0.51, trade.TradePrice);
			Assert.Equal(3, trade.TradeVolume);
			Assert.Equal('8', ((OBVITIX.CSHSOrderField)recorder.Next(nameof(CSHSTradeSpi.OnRtnOrder))[0]).OrderStatus);

			api.ReqOrderInsert(new CSHSReqOrderInsertField { ExchangeID = "SH", InstrumentID = "10000001", Direction = '2', OffsetFlag = '1', OrderCommand = "1", OrderPrice = 0, OrderVolume = 1 }, 3);
			var rsp = recorder.Next(nameof(CSHSTradeSpi.OnRspErrorOrderInsert));
			Assert.Equal(GwError.BadPrice, ((CSHSRspInfoField)rsp[1]).ErrorID);
			api.ReleaseApi();
		}
	}
}
