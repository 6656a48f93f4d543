/*
 * Base of the report entries: each records the local time of its construction and an optional
 * BSP4MNC, reports UNSPECIFIED unless a subclass overrides the type, and leaves the message text
 * to subclasses.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	public abstract class BSP4MNCReportEntry : IfBSP4MNCReportEntry
	{

		private readonly System.DateTime _when;
		private readonly BSP4MNC _bean;

		protected BSP4MNCReportEntry(BSP4MNC abean)
		{
			this._when = System.DateTime.Now;
			this._bean = abean;
		}

		public System.DateTime When
		{
			get
			{
				return _when;
			}
		}

		public BSP4MNC Bean
		{
			get
			{
				return _bean;
			}
		}

		public virtual BSP4MNCReportEntryType EntryType
		{
			get
			{
				return BSP4MNCReportEntryType.UNSPECIFIED;
			}
		}

		public abstract string Message {get;}
	}


}
