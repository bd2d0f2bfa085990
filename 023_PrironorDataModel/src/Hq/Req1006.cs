using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1006.批量请求子类请求
     /// </summary>
	public class Req1006
	{
		/// <summary>
		/// Each entry carries one complete sub-request as a string, and every function in the batch
		/// must have the same number of batches.
		/// </summary>
		public List<Req1006_1> batch_grp = null  ; //批量请求组 注意：不同功能的批数一样
        public Req1006()
        {
            batch_grp = new List<Req1006_1>();
        }
	}
    /// <summary>
    /// 1006.批量请求子类请求 重复组
    /// </summary>
	public class Req1006_1
	{
		public string sub_packet  = ""; //子类请求
	}
}
