using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 18: watched products ABO
		private void Watched()
		{
		}
	}
}
