using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using CLRHSInsTraderApi;
using HSInsSDK;
using Xunit;

namespace Prironor.Tests.Bridges
{
	/// <summary>Records every SPI callback (method name and arguments) in arrival order.</summary>
	public class SpiRecorder : DispatchProxy
	{
		public BlockingCollection<(string Name, object[] Args)> Calls = new BlockingCollection<(string, object[])>();

		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			Calls.Add((targetMethod.Name, args));
			return null;
		}

		/// <summary>The next callback, which must be the named one; its arguments.</summary>
		public object[] Next(string name)
		{
			Assert.True(Calls.TryTake(out var call, TimeSpan.FromSeconds(5)), "no callback, expected " + name);
			Assert.Equal(name, call.Name);
			return call.Args;
		}
	}

	public class TraderBridgeTests
	{
		static int port = 17000;

		static (CCLRHSInsTraderApi Api, SpiRecorder Spi, SimGateway Gateway) LoggedIn()
		{
			string front = "tcp://127.0.0.1:" + Interlocked.Increment(ref port);
			var spi = DispatchProxy.Create<CCLRHSInsTraderSpi, SpiRecorder>();
			var recorder = (SpiRecorder)(object)spi;
			var api = new CCLRHSInsTraderApi("adpt_test", Path.GetTempPath());
			api.RegisterSpi(spi);
			api.RegisterFront(front);
			unsafe { Assert.Equal(0, api.Init(new CSHSInsConfigField(), null)); }
			recorder.Next(nameof(CCLRHSInsTraderSpi.OnFrontConnected));
			Assert.Equal(0, api.ReqOperLogin(new CSHSInsReqOperLoginField { OperatorID = "1001", Password = "pw" }, 1));
			var login = recorder.Next(nameof(CCLRHSInsTraderSpi.OnRspOperLogin));
			Assert.Equal(0, ((CSHSInsRspInfoField)login[1]).ErrorID);
			return (api, recorder, SimGateway.ForFront(front));
		}

		static CSHSInsReqOrderInsertField Order(char direction, char offset, double price, int volume) => new CSHSInsReqOrderInsertField
		{
			AccountID = "1001", ExchangeID = "F1", InstrumentID = "IF2501", Direction = (sbyte)direction, OffsetFlag = (sbyte)offset,
			OrderPrice = price, OrderVolume = volume, OrderCommand = 1, OrderRef = "7",
		};

		[Fact]
		public void OrderReachesGatewayAndFillComesBackThroughSpi()
		{
			var (api, spi, gateway) = LoggedIn();
			gateway.PublishQuote(new GwQuote { ExchangeID = "F1", InstrumentID = "IF2501", LastPrice = 10, BidPrice = 9.9, AskPrice = 10 });

			Assert.Equal(0, api.ReqOrderInsert(Order('1', '1', 10.5, 2), 2));

			var rsp = spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderInsert));
			Assert.Equal(0, ((CSHSInsRspInfoField)rsp[1]).ErrorID);
			Assert.Equal(2, rsp[2]);
			var accepted = (CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0];
			Assert.Equal((sbyte)'2', accepted.OrderStatus);
			var trade = (CSHSInsTradeField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnTrade))[0];
			Assert.Equal(2, trade.TradeVolume);
			Assert.Equal(10, trade.TradePrice);
			Assert.Equal(accepted.OrderSysID, trade.OrderSysID);
			var filled = (CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0];
			Assert.Equal((sbyte)'8', filled.OrderStatus);

			api.ReqQryInvestorPosition(new CSHSInsReqQryInvestorPositionField(), 3);
			var pos = (CSHSInsRspQryInvestorPositionField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRspQryInvestorPosition))[0];
			Assert.Equal(2, pos.PositionVolume);
			Assert.Equal((sbyte)'1', pos.Direction);
			api.ReleaseApi();
		}

		[Fact]
		public void RestingOrderIsCancelledOnceThenActionFails()
		{
			var (api, spi, gateway) = LoggedIn();
			gateway.PublishQuote(new GwQuote { ExchangeID = "F1", InstrumentID = "IF2501", LastPrice = 10, BidPrice = 9.9, AskPrice = 10 });
			api.ReqOrderInsert(Order('1', '1', 9.5, 1), 2);
			spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderInsert));
			var order = (CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0];

			api.ReqOrderAction(new CSHSInsReqOrderActionField { OrderSysID = order.OrderSysID }, 3);
			Assert.Equal(0, ((CSHSInsRspInfoField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderAction))[1]).ErrorID);
			Assert.Equal((sbyte)'6', ((CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0]).OrderStatus);

			api.ReqOrderAction(new CSHSInsReqOrderActionField { OrderSysID = order.OrderSysID }, 4);
			Assert.Equal(GwError.OrderFinished, ((CSHSInsRspInfoField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderAction))[1]).ErrorID);
			api.ReleaseApi();
		}

		[Fact]
		public void CloseWithoutPositionIsRejectedWithoutOrderReturn()
		{
			var (api, spi, _) = LoggedIn();
			api.ReqOrderInsert(Order('2', '2', 10, 1), 2);
			var rsp = spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderInsert));
			Assert.Equal(GwError.NoPosition, ((CSHSInsRspInfoField)rsp[1]).ErrorID);
			Assert.Equal((sbyte)'9', ((CSHSInsRspOrderInsertField)rsp[0]).OrderStatus);
			Assert.False(spi.Calls.TryTake(out _, TimeSpan.FromMilliseconds(200)));
			api.ReleaseApi();
		}
	}
}
