namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1002.退出请求
     /// </summary>
	public class Req1002
	{
		/// <summary>
		/// The reason is sent as free text.
		/// </summary>
		public string quit_reason  = ""; //退出的原因
	}
}
