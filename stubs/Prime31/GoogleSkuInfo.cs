// Stand-in for Prime31's Google in-app billing product data: a plain data class, filled by whoever answers for the store.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;
		public string title;
		public string description;
		public string price;
	}
}
