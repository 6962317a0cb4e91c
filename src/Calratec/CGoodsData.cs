/*
 * Holds an owned item as an ID and a count. It fetches the item's template lazily from the goods
 * template config and orders items by ID through IComparable.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

namespace Calratec
{
	/// <summary>
	/// 商品存储. 
	/// </summary>
	public class CGoodsData:IComparable
	{
		private ObscuredInt id_ = 0;
		
		private ObscuredInt number_ = 0;

		private CGoodsTemplete Templete = null;

		public int ID 
		{
			get { return id_; }
			set { id_ = value; }
		}

		public int Number
		{
			get { return number_; }
			set { number_ = value; }
		}

		/// <summary>
		/// The first call looks the template up by the current ID and caches it. A later change to
		/// ID does not refresh the cache, and a null lookup is tried again on the next call.
		/// </summary>
		public CGoodsTemplete GetTemplete()
		{
			if(Templete == null)
				Templete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(ID);

			return Templete;
		}

		/// <summary>
		/// Compares by ID difference: IDs 5 and 3 give 2, so ID 3 sorts first. Null sorts before
		/// any item, and a non-CGoodsData argument throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj == null )
				return 1;
			if( obj is CGoodsData)
				return (int)id_ - (int)((CGoodsData)obj).id_;
			throw new ArgumentException("Object is not a CGoodsData");
		}

	}

}
