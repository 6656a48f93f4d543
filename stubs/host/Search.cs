namespace FoodAppHost
{
	public partial class Host
	{
		// issue 12: article search and extended search
		private void SearchCommands()
		{
		}
	}
}
