namespace FoodAppHost
{
	public partial class Host
	{
		// issue 16: food inspection
		private void InspectionCommands()
		{
		}
	}
}
