/*
 * Serves Java-style system properties from one dictionary filled at startup with .NET runtime and
 * OS values. Both methods lock it, so calls from several threads are serialised.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace com.selriro.brarivan.j2pcl.lang
{
	/// <summary>
	/// java.lang.System's properties: the runtime's values for the java.* and os.* names, and those set by the code.
	/// </summary>
	public static class SystemX
	{
		private static readonly Dictionary<string, string> properties = new Dictionary<string, string>
		{
			{ "java.vendor", ".NET" },
			{ "java.vendor.url", "https://dotnet.microsoft.com" },
			{ "java.version", Environment.Version.ToString() },
			{ "java.vm.version", RuntimeInformation.FrameworkDescription },
			{ "java.class.version", Environment.Version.ToString() },
			{ "os.name", RuntimeInformation.OSDescription },
			{ "os.arch", RuntimeInformation.OSArchitecture.ToString() },
			{ "os.version", Environment.OSVersion.Version.ToString() },
			{ "line.separator", Environment.NewLine }
		};

		public static string getProperty(string key)
		{
			lock (properties)
			{
				string v;
				// An unknown key gives null.
				return properties.TryGetValue(key, out v) ? v : null;
			}
		}

		public static string setProperty(string key, string value)
		{
			lock (properties)
			{
				// C# locks are reentrant, so the nested lock in getProperty does not block; the
				// previous value, or null, is returned.
				string old = getProperty(key);
				properties[key] = value;
				return old;
			}
		}
	}
}
