/*
 * Builds a goods template from an SGoodsTemplete, copying the name, description and data, and
 * derives the goods type from the ID.
 */
namespace Calratec
{
	/// <summary>
	/// 商品模版. 
	/// </summary>
	public class CGoodsTemplete
	{
		//商品id.
		public int ID_ = 0;
		//商品名字.
		public string StrName_ = string.Empty;
		//商品类型
		public EGoodsType Type_ = EGoodsType.EN_GOODS_NULL;
		//商品描述
		public string StrDesc_ = string.Empty;
		//商品数据.
		public int Data_ = 0;

		public CGoodsTemplete(SGoodsTemplete sGoodsTemplete)
		{
			ID_ = sGoodsTemplete.id;
			// Integer division by 100: ID 305 gives 3, so the type is (EGoodsType)3, with no check
			// that the enum defines it.
			Type_ = (EGoodsType)(ID_ / 100);
			StrName_ = sGoodsTemplete.strName;
			StrDesc_ = sGoodsTemplete.strDesc;
			Data_ = sGoodsTemplete.data;
		}
	}

}
