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
		/// <summary>
		/// A blocking collection lets the test thread wait for callbacks made on the bridge's
		/// threads.
		/// </summary>
		public BlockingCollection<(string Name, object[] Args)> Calls = new BlockingCollection<(string, object[])>();

		/// <summary>
		/// Returns null: nothing is handed back to the bridge for any callback.
		/// </summary>
		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			Calls.Add((targetMethod.Name, args));
			return null;
		}

		/// <summary>The next callback, which must be the named one; its arguments.</summary>
		public object[] Next(string name)
		{
			// Waits up to 5 s; a callback other than the named one fails the test rather than
			// being skipped.
			Assert.True(Calls.TryTake(out var call, TimeSpan.FromSeconds(5)), "no callback, expected " + name);
			Assert.Equal(name, call.Name);
			return call.Args;
		}
	}

	/// <summary>
	/// The trader bridge (002) against the gateway stand-in as its data file (HSInsGateway.json)
	/// starts it: account 90003 / 333333; puts 10008016 (bid 0.0267, ask 0.0277) and 10008017 on
	/// the Shanghai option exchange "1". Each test trades an instrument no other test trades; the
	/// tests that trade account 90003 run in sequence (collection "Gateway"), since every session
	/// of an account gets its fills.
	/// </summary>
	[Collection("Gateway")]
	public class TraderBridgeTests
	{
		static (CCLRHSInsTraderApi Api, SpiRecorder Spi) LoggedIn()
		{
			string front = "tcp://127.0.0.1:9003";
			var spi = DispatchProxy.Create<CCLRHSInsTraderSpi, SpiRecorder>();
			var recorder = (SpiRecorder)(object)spi;
			var api = new CCLRHSInsTraderApi("adpt_test", Path.GetTempPath());
			api.RegisterSpi(spi);
			api.RegisterFront(front);
			unsafe { Assert.Equal(0, api.Init(new CSHSInsConfigField(), null)); }
			recorder.Next(nameof(CCLRHSInsTraderSpi.OnFrontConnected));
			Assert.Equal(0, api.ReqOperLogin(new CSHSInsReqOperLoginField { OperatorID = "90003", Password = "333333" }, 1));
			var login = recorder.Next(nameof(CCLRHSInsTraderSpi.OnRspOperLogin));
			Assert.Equal(0, ((CSHSInsRspInfoField)login[1]).ErrorID);
			return (api, recorder);
		}

		/// <summary>
		/// Every order uses account 90003, exchange "1", OrderCommand 1 and the same OrderRef "7";
		/// the char flags are narrowed to the sbyte fields.
		/// </summary>
		static CSHSInsReqOrderInsertField Order(string code, char direction, char offset, double price, int volume) => new CSHSInsReqOrderInsertField
		{
			AccountID = "90003", ExchangeID = "1", InstrumentID = code, Direction = (sbyte)direction, OffsetFlag = (sbyte)offset,
			OrderPrice = price, OrderVolume = volume, OrderCommand = 1, OrderRef = "7",
		};

		[Fact]
		public void OrderReachesGatewayAndFillComesBackThroughSpi()
		{
			var (api, spi) = LoggedIn();

			// An order at 0.0280, above the 0.0277 ask, fills its 2 at once at 0.0277, as the
			// trade checks below.
			Assert.Equal(0, api.ReqOrderInsert(Order("10008016", '1', '1', 0.0280, 2), 2));

			var rsp = spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderInsert));
			Assert.Equal(0, ((CSHSInsRspInfoField)rsp[1]).ErrorID);
			// The third argument echoes the request id 2.
			Assert.Equal(2, rsp[2]);
			var accepted = (CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0];
			Assert.Equal((sbyte)'2', accepted.OrderStatus);
			var trade = (CSHSInsTradeField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnTrade))[0];
			Assert.Equal(2, trade.TradeVolume);
			Assert.Equal(0.0277, trade.TradePrice);
			// The trade links to its order through both OrderSysID and BrokerOrderID.
			Assert.Equal(accepted.OrderSysID, trade.OrderSysID);
			Assert.Equal(accepted.OrderSysID, trade.BrokerOrderID);
			var filled = (CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0];
			Assert.Equal((sbyte)'8', filled.OrderStatus);

			// The position of 10008016 then holds the 2 just filled.
			api.ReqQryInvestorPosition(new CSHSInsReqQryInvestorPositionField { InstrumentID = "10008016" }, 3);
			var pos = (CSHSInsRspQryInvestorPositionField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRspQryInvestorPosition))[0];
			Assert.Equal(2, pos.PositionVolume);
			Assert.Equal((sbyte)'1', pos.Direction);
			api.ReleaseApi();
		}

		[Fact]
		public void RestingOrderIsCancelledOnceThenActionFails()
		{
			var (api, spi) = LoggedIn();
			// At 0.0267, the bid and below the ask, the order rests, so its first return is the
			// order to cancel.
			api.ReqOrderInsert(Order("10008016", '1', '1', 0.0267, 1), 2);
			spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderInsert));
			var order = (CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0];

			api.ReqOrderAction(new CSHSInsReqOrderActionField { OrderSysID = order.OrderSysID }, 3);
			Assert.Equal(0, ((CSHSInsRspInfoField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderAction))[1]).ErrorID);
			Assert.Equal((sbyte)'6', ((CSHSInsOrderField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRtnOrder))[0]).OrderStatus);

			// Cancelling the same order again is refused with OrderFinished.
			api.ReqOrderAction(new CSHSInsReqOrderActionField { OrderSysID = order.OrderSysID }, 4);
			Assert.Equal(GwError.OrderFinished, ((CSHSInsRspInfoField)spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderAction))[1]).ErrorID);
			api.ReleaseApi();
		}

		/// <summary>10008017: last 0.0513, limits 0.0001 to 0.3563.</summary>
		[Theory]
		[InlineData('2', '2', 0.05, GwError.NoPosition)]
		[InlineData('1', '1', 0.3564, GwError.OutOfLimits)]
		public void RefusedOrderIsRejectedWithoutOrderReturn(char direction, char offset, double price, int error)
		{
			var (api, spi) = LoggedIn();
			// The first case expects NoPosition; the second, at 0.3564, is 0.0001 over the 0.3563
			// upper limit and expects OutOfLimits.
			api.ReqOrderInsert(Order("10008017", direction, offset, price, 1), 2);
			var rsp = spi.Next(nameof(CCLRHSInsTraderSpi.OnRspOrderInsert));
			Assert.Equal(error, ((CSHSInsRspInfoField)rsp[1]).ErrorID);
			Assert.Equal((sbyte)'9', ((CSHSInsRspOrderInsertField)rsp[0]).OrderStatus);
			// No further callback comes within 200 ms: a refused order gets no order return.
			Assert.False(spi.Calls.TryTake(out _, TimeSpan.FromMilliseconds(200)));
			api.ReleaseApi();
		}
	}
}
