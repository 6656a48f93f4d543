/*
 * Pairs a Context with a Type. ClassName returns the type's full name, while PackageContext and
 * ClassType return the stored values unchanged.
 */
using System;

namespace android.content
{
	public class ComponentName
	{
		readonly Type cls;
		readonly Context ctx;

		public ComponentName(Context pkg, Type cls) 
		{
			this.cls = cls;
			this.ctx = pkg;
		}

		public virtual string ClassName
		{
			get
			{
				return cls.FullName;
			}
		}

		public virtual Context PackageContext
		{
			get
			{
				return ctx;
			}
		}

		public virtual Type ClassType
		{
			get
			{
				return cls;
			}
		}
	}
}
