/*
 * Holds the state of one stock request: the entrust request, its request type, callbacks for an
 * entrust or a withdraw response, a Timeout, a request time, and sequence and retry numbers. Each
 * Get/Set method pair reads or writes one private field with no checks or locking, so null and any
 * int are stored exactly as given. The Request, stockEntrustCallBack, stockWithDrawCalback and cts
 * properties wrap the same fields as the matching Get/Set methods, so a value written through one
 * is read back through the other. requestId, OrderDate, BatchNo and EntrustNo are separate
 * auto-properties with no matching methods.
 */
using System;
using System.Runtime.CompilerServices;
using SELLAFEN;

namespace App.Trading
{
	/// <summary>
	/// No constructor is shown, so until they are set, the reference fields are null, the numbers
	/// are zero, requestTime is DateTime.MinValue, and requestType holds the zero value of
	/// StockRequestType.
	/// </summary>
	internal class StockOrderState
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public DateTime GetRequestTime()
		{
			return this.requestTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetRequestTime(DateTime value)
		{
			this.requestTime = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public StockEntrustRequest GetRequest()
		{
			return this.request;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetRequest(StockEntrustRequest value)
		{
			this.request = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public int GetSequenceNo()
		{
			return this.sequenceNo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetSequenceNo(int value)
		{
			this.sequenceNo = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public int GetRetryCount()
		{
			return this.retryCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetRetryCount(int value)
		{
			this.retryCount = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Action<StockEntrustResponse> GetEntrustCallback()
		{
			// Returns null until a callback is set through SetEntrustCallback or
			// stockEntrustCallBack.
			return this.entrustCallback;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetEntrustCallback(Action<StockEntrustResponse> value)
		{
			this.entrustCallback = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Action<StockWithdrawResponse> GetWithdrawCallback()
		{
			// Returns null until a callback is set through SetWithdrawCallback or
			// stockWithDrawCalback.
			return this.withdrawCallback;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetWithdrawCallback(Action<StockWithdrawResponse> value)
		{
			this.withdrawCallback = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public Timeout GetTimeout()
		{
			return this.timeout;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetTimeout(Timeout value)
		{
			this.timeout = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public StockRequestType GetRequestType()
		{
			return this.requestType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public void SetRequestType(StockRequestType value)
		{
			this.requestType = value;
		}

		// The members TradeData sets and reads; the first four share the fields above.
		public StockEntrustRequest Request { get => this.request; set => this.request = value; }

		public Action<StockEntrustResponse> stockEntrustCallBack { get => this.entrustCallback; set => this.entrustCallback = value; }

		public Action<StockWithdrawResponse> stockWithDrawCalback { get => this.withdrawCallback; set => this.withdrawCallback = value; }

		public Timeout cts { get => this.timeout; set => this.timeout = value; }

		/// <summary>Request number the adapter returned for the asynchronous call.</summary>
		public int requestId { get; set; }

		/// <summary>Send time plus the 10-second wait.</summary>
		public DateTime OrderDate { get; set; }

		/// <summary>
		/// BatchNo and EntrustNo stay zero until code sets them.
		/// </summary>
		public int BatchNo { get; set; }

		public int EntrustNo { get; set; }

		private DateTime requestTime;

		private StockEntrustRequest request;

		private int sequenceNo;

		private int retryCount;

		private Action<StockEntrustResponse> entrustCallback;

		private Action<StockWithdrawResponse> withdrawCallback;

		private Timeout timeout;

		/// <summary>
		/// Because this field is internal rather than private, code in the same assembly can write
		/// it directly without calling SetRequestType.
		/// </summary>
		internal StockRequestType requestType;
	}
}
