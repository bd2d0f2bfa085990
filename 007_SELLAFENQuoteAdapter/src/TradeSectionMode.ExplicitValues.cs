namespace SELLAFEN.QuoteAdapter
{
	/// <summary>
	/// 交易特上场方式
	/// </summary>
	public enum TradeSectionMode
	{
		/// <summary>
		/// （白盘），
		/// </summary>
		DaytimePlate = 0,

		/// <summary>
		/// 夜盘
		/// </summary>
		NightPlate = 1,

		/// <summary>
		/// 夜盘,跨白天
		/// </summary>
		NightPlateAcrossTheDay = 2
	}
}
