using System;
using System.Linq;

namespace FoodAppServer
{
	public partial class Server
	{
		// issue 13: catalogue and brand products (PRD_PRINS)
		private void Catalogue()
		{
		}
	}
}
