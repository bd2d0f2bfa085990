namespace OptionsCommonLibs
{
	/// <summary>
	/// 委托类型
	/// </summary>
	public class EntrustType
	{
		/// <summary>
		/// 委托方向
		/// </summary>
		public EnumEntrustType EnumEntrustType { get; set; }

		/// <summary>
		/// 委托名称
		/// </summary>
		public string EntrustTypeName { get; set; }
	}
}
