/*
 * Timestamped report entry that ties a message and an entry type to a BSP4MNC bean.
 */
using System;

namespace com.selriro.brarivan.cloud.beans
{
	public interface IfBSP4MNCReportEntry
	{
		DateTime When { get; }
		String Message { get; }
		BSP4MNC Bean { get; }
		BSP4MNCReportEntryType EntryType { get; }
	}
}
