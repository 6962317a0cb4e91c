/*
 * One payment order: the product, its price and count, the channel, and the order's state.
 * getProduct finds a product the game registered with the SDK.
 */
namespace BrivoRix.Unity3d
{
	public class NtOrderInfo
	{
		public string productId;
		public string orderId;
		public string orderChannel;
		public string orderDesc;
		public string transactionReceipt;
		public float productCurrentPrice;
		public int productCount;
		public OrderStatus orderStatus;

		public static NtProduct getProduct(string pid)
		{
			NtProduct product;
			SdkU3d.products.TryGetValue(pid, out product);
			return product;
		}
	}
}
