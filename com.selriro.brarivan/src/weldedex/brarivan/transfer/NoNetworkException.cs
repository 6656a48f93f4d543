using System;

namespace weldedex.brarivan.transfer
{
	/// <summary>
	/// Thrown when a servlet call starts without an active network connection.
	/// </summary>
	public class NoNetworkException : Exception
	{
		public NoNetworkException(string message) : base(message)
		{
		}
	}
}
