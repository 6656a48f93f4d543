namespace FoodAppHost
{
	public partial class Host
	{
		// issue 20: storage lists LGO/LGB/LGS/LGP
		private void StorageCommands()
		{
		}
	}
}
