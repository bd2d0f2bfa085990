/*
 * Defines a trend request that names only product and type codes, and its response. The response
 * lists one Rsp6007_1 per minute point in trend_grp, which the constructor starts empty.
 */
using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6007.按时间范围获取期货分时
     /// </summary>
	public class Req6007
	{
		public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6007
	{
		public string prod_code  = "";
		public string hq_type_code  = "";
		public List<Rsp6007_1> trend_grp=  null  ; //分时（重复）
		
		public Rsp6007(){
		
		trend_grp=  new List<Rsp6007_1>()  ;
		}                    
	}
    /// <summary>
     /// 6007.按时间范围获取期货分时 重复组
     /// </summary>
	public class Rsp6007_1
	{
        public uint date = 0 ; //日期
        public uint min_time = 0 ; //分钟时间
        public uint hq_px = 0 ; //成交价，放大10000倍
        public long wavg_px = 0 ; //均价，放大10000倍
        public ulong business_amount = 0 ; //成交量
        /// <summary>
        /// Unlike the price fields above, business_balance carries no comment saying it is scaled
        /// by 10000.
        /// </summary>
        public ulong business_balance=0;

    }

}
