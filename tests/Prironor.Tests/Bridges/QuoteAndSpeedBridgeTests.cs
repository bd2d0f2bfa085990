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
	/// <summary>
	/// The quote bridge (001) and the speed trade bridge (011) against the gateway stand-in as its
	/// data file (HSInsGateway.json) starts it: account 90003 / 333333; calls 10008018 (ask 0.0879),
	/// 10008019 (ask 0.1372) and 10008020 (ask 0.1991) on the Shanghai option exchange "1", which
	/// no other test trades.
	/// </summary>
	[Collection("Gateway")]
	public class QuoteAndSpeedBridgeTests
	{
		const string Front = "tcp://127.0.0.1:9004";

		[Fact]
		public void SubscribedQuoteComesBackThroughMdSpiAndOthersDoNot()
		{
			// The proxy is itself a SpiRecorder, so one object is registered as the SPI and read
			// back as the recorder.
			var spi = DispatchProxy.Create<CCLRHSInsMdSpi, SpiRecorder>();
			var recorder = (SpiRecorder)(object)spi;
			var api = new CSolsaRio("adpt_test", Path.GetTempPath());
			api.RegisterSpi(spi);
			api.RegisterFront(Front);
			// Init's signature needs the unsafe block; null goes in its second argument and 0 is
			// the result expected.
			unsafe { Assert.Equal(0, api.Init(new CSHSInsConfigField(), null)); }
			// The connect callback is taken first so that the subscribe answer is the next one.
			recorder.Next(nameof(CCLRHSInsMdSpi.OnFrontConnected));

			api.ReqDepthMarketDataSubscribe(new[] { new CSHSInsReqDepthMarketDataField { ExchangeID = "1", InstrumentID = "10008018" } }, 1, 99);
			Assert.True((bool)recorder.Next(nameof(CCLRHSInsMdSpi.OnRspDepthMarketDataSubscribe))[2]);
			// The first snapshot carries the last price 0.0874, below the 0.0879 ask.
			Assert.Equal(0.0874, ((CSHSInsDepthMarketDataField)recorder.Next(nameof(CCLRHSInsMdSpi.OnRtnDepthMarketData))[0]).LastPrice);

			// Fills on the trade front of the same host move the last price and publish the quote.
			var desk = new TraderSession("md-desk", "");
			desk.RegisterFront("127.0.0.1:9003");
			Assert.Equal(0, desk.Init());
			Assert.Equal(0, desk.Login("90003", "333333", 0));
			// Market buys of 10008019 and then 10008018: only 10008018 is subscribed, so the next
			// quote callback must be for it, with the last price moved from 0.0874 to its ask
			// 0.0879; a quote of 10008019 arriving first would fail the instrument check.
			Assert.Equal(0, desk.InsertOrder(new GwOrderRequest { AccountID = "90003", ExchangeID = "1", InstrumentID = "10008019", Side = GwSide.Buy, Offset = GwOffset.Open, Market = true, Volume = 1 }, 1));
			Assert.Equal(0, desk.InsertOrder(new GwOrderRequest { AccountID = "90003", ExchangeID = "1", InstrumentID = "10008018", Side = GwSide.Buy, Offset = GwOffset.Open, Market = true, Volume = 1 }, 2));
			var quote = (CSHSInsDepthMarketDataField)recorder.Next(nameof(CCLRHSInsMdSpi.OnRtnDepthMarketData))[0];
			Assert.Equal("10008018", quote.InstrumentID);
			Assert.Equal(0.0879, quote.LastPrice);
			desk.Release();
			api.ReleaseApi();
		}

		[Fact]
		public void SpeedOrderFillsWithoutResponseAndRejectComesAsErrorResponse()
		{
			var spi = DispatchProxy.Create<CSHSTradeSpi, SpiRecorder>();
			var recorder = (SpiRecorder)(object)spi;
			var api = new CSHSTradeApi("test");
			api.RegisterSpi(spi);
			api.RegisterFront("tcp://127.0.0.1:9003");
			Assert.Equal(0, api.Init("", "", "", "", ""));
			recorder.Next(nameof(CSHSTradeSpi.OnFrontConnected));
			api.ReqUserLogin(new CSHSReqUserLoginField { AccountID = "90003", Password = "333333" }, 1);
			Assert.Equal(0, ((CSHSRspInfoField)recorder.Next(nameof(CSHSTradeSpi.OnRspUserLogin))[1]).ErrorID);

			// No price is set: the order returns with status '2', trades all 3 at the ask 0.1991,
			// then returns with status '8', with no insert response in between, since Next would
			// fail on one.
			api.ReqOrderInsert(new CSHSReqOrderInsertField { ExchangeID = "1", InstrumentID = "10008020", Direction = '1', OffsetFlag = '1', OrderCommand = "23", OrderVolume = 3 }, 2);
			Assert.Equal('2', ((OBVITIX.CSHSOrderField)recorder.Next(nameof(CSHSTradeSpi.OnRtnOrder))[0]).OrderStatus);
			var trade = (OBVITIX.CSHSTradeField)recorder.Next(nameof(CSHSTradeSpi.OnRtnTrade))[0];
			Assert.Equal(0.1991, trade.TradePrice);
			Assert.Equal(3, trade.TradeVolume);
			Assert.Equal('8', ((OBVITIX.CSHSOrderField)recorder.Next(nameof(CSHSTradeSpi.OnRtnOrder))[0]).OrderStatus);

			// A price of 0 with OrderCommand "1" is refused: the first callback is the error
			// response with BadPrice, not an order return.
			api.ReqOrderInsert(new CSHSReqOrderInsertField { ExchangeID = "1", InstrumentID = "10008020", Direction = '2', OffsetFlag = '1', OrderCommand = "1", OrderPrice = 0, OrderVolume = 1 }, 3);
			var rsp = recorder.Next(nameof(CSHSTradeSpi.OnRspErrorOrderInsert));
			Assert.Equal(GwError.BadPrice, ((CSHSRspInfoField)rsp[1]).ErrorID);
			api.ReleaseApi();
		}
	}
}
