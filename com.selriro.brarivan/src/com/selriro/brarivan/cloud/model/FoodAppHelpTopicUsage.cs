using System;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.model
{
	/// <summary>
	/// In wievielen Sitzungen ein Hilfe-Thema gezeigt wird (0 oder weniger: immer).
	/// </summary>
	public sealed class FoodAppHelpTopicUsage
	{
		private const long DEFAULT_SESSIONS = 3;

		public static readonly Hashtable<FoodAppHelpTopics, long> HelpTopicUsage = new Hashtable<FoodAppHelpTopics, long>();

		static FoodAppHelpTopicUsage()
		{
			foreach (FoodAppHelpTopics topic in Enum.GetValues(typeof(FoodAppHelpTopics)))
			{
				HelpTopicUsage[topic] = DEFAULT_SESSIONS;
			}
		}

		private FoodAppHelpTopicUsage()
		{
		}
	}
}
