/*
 * Provides single shared instances of the trade API (a TradeData), a WithdrawManager and a
 * TimerInvoke, each created on first use. Each getter tests its field, and only if it is null
 * takes a lock and tests it again before creating the instance, so concurrent first calls build
 * one object and later calls skip the lock. The trade API and the withdraw manager share syncRoot,
 * while the timer has its own lock object.
 */
using System.Runtime.CompilerServices;
using App.Trading;

namespace SELLAFEN.DataCenter
{
	public class SELLAFENContext
	{
		public static ITradeApi EntrustData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (SELLAFENContext.entrustData == null)
				{
					lock (SELLAFENContext.syncRoot)
					{
						if (SELLAFENContext.entrustData == null)
						{
							SELLAFENContext.entrustData = new TradeData();
						}
					}
				}
				return SELLAFENContext.entrustData;
			}
		}

		public static WithdrawManager WithdrawManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (SELLAFENContext.withdrawManager == null)
				{
					lock (SELLAFENContext.syncRoot)
					{
						if (SELLAFENContext.withdrawManager == null)
						{
							SELLAFENContext.withdrawManager = new WithdrawManager();
						}
					}
				}
				return SELLAFENContext.withdrawManager;
			}
		}

		public static TimerInvoke Timer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (SELLAFENContext.timer == null)
				{
					lock (SELLAFENContext.timerSyncRoot)
					{
						if (SELLAFENContext.timer == null)
						{
							SELLAFENContext.timer = new TimerInvoke(5, 50);
						}
					}
				}
				return SELLAFENContext.timer;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static SELLAFENContext()
		{
			SELLAFENContext.syncRoot = new object();
			SELLAFENContext.timerSyncRoot = new object();
		}

		private static object syncRoot;

		private static object timerSyncRoot;

		private static ITradeApi entrustData;

		private static TimerInvoke timer;

		private static WithdrawManager withdrawManager;
	}
}
