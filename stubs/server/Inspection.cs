using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 16: food inspection
		private void Inspection()
		{
		}
	}
}
