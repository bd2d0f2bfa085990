/*
 * Plain holder for a trade date, a stock entrust request, its client order and entrust numbers,
 * and a shared IDataApi.
 */
using System;

namespace SELLAFEN
{
	internal class TraderCoreV3
	{
		public DateTime TradeDate { get; set; }
		public StockEntrustRequest EntrustRequest { get; set; }
		public int ClientOrderID { get; set; }
		public int EntrustNo { get; set; }
		private IDataApi _dataApi;
		/// <summary>
		/// 交易服务器通讯实体（共享）
		/// </summary>
		public IDataApi DataApi
		{
			get { return _dataApi; }
			set { _dataApi = value; }
		}
	}
}
