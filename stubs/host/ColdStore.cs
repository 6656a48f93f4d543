namespace FoodAppHost
{
	public partial class Host
	{
		// issue 15: cold store transfer
		private void ColdStoreCommands()
		{
		}
	}
}
