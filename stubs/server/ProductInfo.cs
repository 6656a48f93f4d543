using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 17: product information PRDX
		private void ProductInfo()
		{
		}
	}
}
