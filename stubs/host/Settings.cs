// Part of the host stand-in for the phone (see Host.cs): the settings page.
using android.content;

namespace FoodAppHost
{
	public partial class Host
	{
		private static readonly string[] settingKeys = { "pref_codebase_sellyorder_101", "pref_Search_WSTX4AS_C_ELLOnly", "pref_Search_PRD_PRINS_Too",
			"pref_Search_WST7_Too", "pref_WST7TabletMode", "pref_apptheme_64", "pref_MonitorIntervalFactor_132" };

		// the settings page: kept in the default named settings, each applied as the phone's settings page applies it
		private void SettingsCommands()
		{
			commands["settings"] = w => PrintSettings();
			commands["set"] = w =>
			{
				// the inspection protocol's company, contact and recipe: kept where the app reads them
				if (w[1].StartsWith("i.foodapp.bsp4mnc.controlled."))
				{
					App.putPreference(w[1], string.Join(" ", w, 2, w.Length - 2));
					Platform.Print(w[1] + " = " + App.getPreference(w[1]));
					return;
				}
				SharedPreferences.Editor editor = App.getDefaultSharedPreferences().edit();
				bool flag = w[1].StartsWith("pref_Search") || w[1] == "pref_WST7TabletMode";
				if (flag)
				{
					editor.putBoolean(w[1], bool.Parse(w[2]));
				}
				else
				{
					editor.putString(w[1], w[2]);
				}
				switch (w[1])
				{
					case "pref_Search_WSTX4AS_C_ELLOnly": App.PresentationModel.LimitedSearchOnly = bool.Parse(w[2]); break;
					case "pref_Search_PRD_PRINS_Too": App.PresentationModel.PrinsSearchIncluded = bool.Parse(w[2]); break;
					case "pref_Search_WST7_Too": App.PresentationModel.WST7SearchIncluded = bool.Parse(w[2]); break;
					case "pref_WST7TabletMode": App.PresentationModel.WST7TabletMode = bool.Parse(w[2]); break;
					case "pref_apptheme_64": App.adaptThemeByUserSetting(int.Parse(w[2])); break;
					case "pref_MonitorIntervalFactor_132": App.adaptMonitorIntervalFactor(int.Parse(w[2]), true); break;
				}
				// stored only once applied: the settings page offers only values the app takes
				editor.commit();
				Platform.Settle();
				PrintSettings();
			};
		}

		private void PrintSettings()
		{
			SharedPreferences prefs = App.getDefaultSharedPreferences();
			foreach (string key in settingKeys)
			{
				bool flag = key.StartsWith("pref_Search") || key == "pref_WST7TabletMode";
				Platform.Print(key + " = " + (flag ? prefs.getBoolean(key, key != "pref_Search_WSTX4AS_C_ELLOnly").ToString() : prefs.getString(key, "")));
			}
			Platform.Print("in effect: order host " + App.OrderHost + ", limited search " + App.PresentationModel.LimitedSearchOnly + ", catalogue search "
				+ App.PresentationModel.PrinsSearchIncluded + ", article search " + App.PresentationModel.WST7SearchIncluded + ", tablet mode "
				+ App.PresentationModel.isWST7TabletMode(1920f) + ", theme " + App.ThemeResId + ", monitor factor " + App.PresentationModel.getPrefLong("foodapp.monitor.refresh.factor", 1));
		}
	}
}
