namespace FoodAppHost
{
	public partial class Host
	{
		// issue 18: watched products ABO
		private void WatchedCommands()
		{
		}
	}
}
