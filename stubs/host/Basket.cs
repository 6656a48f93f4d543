namespace FoodAppHost
{
	public partial class Host
	{
		// issue 14: basket and orders, quick order
		private void BasketCommands()
		{
		}
	}
}
