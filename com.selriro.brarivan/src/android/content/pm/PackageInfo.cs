/*
 * Abstract package record whose read-only version code and version name are set only through the
 * constructor subclasses call.
 */
using System;

namespace android.content.pm
{
	public abstract class PackageInfo
	{

		public readonly Int32 versionCode;
		public readonly String versionName;

		protected internal PackageInfo(int versionCode, String versionName)
        {
            this.versionCode = versionCode;
            this.versionName = versionName;
        }
	}
}
