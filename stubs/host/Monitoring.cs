namespace FoodAppHost
{
	public partial class Host
	{
		// issue 22: statistics, accounts, report rows
		private void MonitoringCommands()
		{
		}
	}
}
