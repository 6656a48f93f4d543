namespace FoodAppHost
{
	public partial class Host
	{
		// issue 11: shopping lists EKL/EKP
		private void ListsCommands()
		{
		}
	}
}
