// Stand-in for Unity IAP (UnityEngine.Purchasing): a store product.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;

		public Product(string id, string localizedPriceString)
		{
			definition = new ProductDefinition { id = id };
			metadata = new ProductMetadata { localizedPriceString = localizedPriceString };
		}
	}
}
