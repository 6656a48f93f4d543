/*
 * An abstract fragment-activity base bound to FoodAppPresentationModel and FoodApp. It declares
 * two public string constants for derived settings screens to share.
 */
namespace com.selriro.brarivan.cloud
{
	using DefaultBrarivanFragmentActivity = com.selriro.brarivan.app.common.DefaultBrarivanFragmentActivity<com.selriro.brarivan.cloud.model.FoodAppPresentationModel, com.selriro.brarivan.cloud.app.FoodApp>;

	public abstract class SettingsActivity2 : DefaultBrarivanFragmentActivity
	{
		public const string KEY_PREF_CODEBASE_SELLYORDER = "pref_codebase_sellyorder_101";
		public const string SETTINGS_FILE_SELECTOR = "settings.file.selector";
	}

}
