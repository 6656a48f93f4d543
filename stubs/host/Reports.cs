namespace FoodAppHost
{
	public partial class Host
	{
		// issue 21: reports
		private void ReportsCommands()
		{
		}
	}
}
