/*
 * A plain exception type of its own, apart from System.NotImplementedException, without a message.
 */
using System;

namespace com.selriro.brarivan.j2pcl.lang
{
	public class NotImplementedException : Exception
	{
	}
}
