namespace FoodAppHost
{
	public partial class Host
	{
		// issue 13: catalogue and brand products (PRD_PRINS)
		private void CatalogueCommands()
		{
		}
	}
}
