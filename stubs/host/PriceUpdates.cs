namespace FoodAppHost
{
	public partial class Host
	{
		// issue 19: price updates of the articles in lists
		private void PriceUpdatesCommands()
		{
		}
	}
}
