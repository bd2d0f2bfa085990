/*
 * Holds a reply giving tradable quantities. Parser reads the error fields plus enable_amount,
 * store_unit, enable_buy_amount and high_amount, each as an int with 0 as fallback. Parser does
 * not fill TradeUnit or RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 333001响应解析器
	/// </summary>
	public class Rsp333001 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int EnableAmount { get; set; }

		public int StoreUnit { get; set; }

		public int HighAmount { get; set; }

		public int EnableBuyAmount { get; set; }

		public string TradeUnit { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.EnableAmount = unPacker.GetInt("enable_amount", 0);
			this.StoreUnit = unPacker.GetInt("store_unit", 0);
			// EnableBuyAmount and EnableAmount come from separate fields; neither is derived from
			// the other here.
			this.EnableBuyAmount = unPacker.GetInt("enable_buy_amount", 0);
			this.HighAmount = unPacker.GetInt("high_amount", 0);
		}

		#endregion
	}
}
