using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1006.批量请求子类响应
     /// </summary>
	public class Rsp1006
    {
        /// <summary>
        /// Each response entry holds one sub-response as a string, to be decoded separately.
        /// </summary>
        public List<Rsp1006_1> batch_grp = null; //批量响应组 
        public Rsp1006()
        {
            batch_grp = new List<Rsp1006_1>();
        }
	}
    /// <summary>
    /// 1006.批量请求子类响应 重复组
    /// </summary>
	public class Rsp1006_1
	{
		public string sub_packet  = ""; //子类响应
	}
}
