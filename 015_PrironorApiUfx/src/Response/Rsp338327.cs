/*
 * Holds one exchange-rate record between a source and a destination currency. Parser fills it from
 * a T2 unpacker field by field, with a default of 0, an empty string or a space.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338327 : IApiRsp
	{
		// 错误码 C
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 起息日期 I9
		public int InitDate { get; set; }
		// 汇率方向 C1
		public char ExchrateType { get; set; }
		// 原币种 C3
		public string MoneyTypeSrc { get; set; }
		// 目标币种 C3
		public string MoneyTypeDest { get; set; }
		// 汇率 N15.8
		public double ExchangeRate { get; set; }
		// 昨汇率 N15.8
		public double PreExchangeRate { get; set; }
		// 汇率单位 I4
		public int ExchangeUnit { get; set; }
		// 返回字符串 C128
		public string PositionStr { get; set; }


		#region IT2DataParser 成员

        /// <summary>
        /// Parser does not set this.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        InitDate = unPacker.GetInt("init_date", 0); 
 	        // ExchrateType is a single char with a space default.
 	        ExchrateType = unPacker.GetChar("exchrate_type", ' '); 
 	        MoneyTypeSrc = unPacker.GetStr("money_type_src", ""); 
 	        MoneyTypeDest = unPacker.GetStr("money_type_dest", ""); 
 	        // Both rates are read as doubles and ExchangeUnit as an int. Parser applies neither
 	        // the rates nor the unit, so any conversion is left to callers.
 	        ExchangeRate = unPacker.GetDouble("exchange_rate", 0); 
 	        PreExchangeRate = unPacker.GetDouble("pre_exchange_rate", 0); 
 	        ExchangeUnit = unPacker.GetInt("exchange_unit", 0); 
 	        PositionStr = unPacker.GetStr("position_str", ""); 
        }

        #endregion
    }
}
