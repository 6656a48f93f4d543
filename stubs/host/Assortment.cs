namespace FoodAppHost
{
	public partial class Host
	{
		// issue 10: browse the assortment by goods group, search suggestions
		private void AssortmentCommands()
		{
		}
	}
}
