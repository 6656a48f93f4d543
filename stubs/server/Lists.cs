using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 11: shopping lists EKL/EKP
		private void Lists()
		{
		}
	}
}
