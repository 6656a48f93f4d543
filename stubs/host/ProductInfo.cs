namespace FoodAppHost
{
	public partial class Host
	{
		// issue 17: product information PRDX
		private void ProductInfoCommands()
		{
		}
	}
}
