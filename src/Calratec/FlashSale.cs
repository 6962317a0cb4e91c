/*
 * Declares a flash sale record with start day, sell hour, duration and a list of PropData entries.
 * Each entry holds an item id and its counts.
 */
using System.Collections.Generic;
using LitJson;

namespace Calratec
{
	/// <summary>
	/// 限时抢购数据.
	/// </summary>
	public class CFlashSaleData
	{
		public int ID_ = 0;

		public int StartDay_ = 0;
		
		public int SellHour_ = 0;
		
		public int Duration_ = 0;
		
		/// <summary>
		/// Stays null until a caller assigns it.
		/// </summary>
		public List<PropData> PropList_ = null;

	}
	
	public class PropData
	{
		public int ID_ = 0;

		public int Number_ = 0;
		
		public int Diamond_ = 0;
		
		public int SMSAgent_ = 0;

		public int NowNumber = 0;
	}

}
