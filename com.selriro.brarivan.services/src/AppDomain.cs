/*
 * Defines an AppDomain modelled on the .NET one, with a static CurrentDomain accessor and internal
 * members that create domains, create instances and unload.
 */
using System;

namespace com.selriro.brarivan.services
{
	using com.selriro.brarivan.j2pcl.lang;

	public abstract class CurrentDomain
	{
		public abstract string SetupInformation {get;}
	}

	/// <summary>
	/// The base is this namespace's own abstract MarshalByRefObject, not System's, so
	/// InitializeLifetimeService must be overridden.
	/// </summary>
	public sealed class AppDomain : MarshalByRefObject
	{

		public static CurrentDomain CurrentDomain
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		internal static void Unload(AppDomain _domain)
		{
			throw new NotImplementedException();
		}

		internal object CreateInstanceAndUnwrap(string p1, string p2)
		{
			throw new NotImplementedException();
		}

		internal static AppDomain CreateDomain(string str1, string str2, string str3)
		{
			throw new NotImplementedException();
		}

		public override object InitializeLifetimeService()
		{
		  throw new NotImplementedException();
		}


	}
}
