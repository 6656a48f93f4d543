/*
 * Base for settings with a path and an encryption key, both null at first, that subclasses read
 * and write through a reader and a writer.
 */
namespace com.selriro.brarivan.android
{
	public abstract class SettingsBase
	{
		public string SettingsPath { get; set; }

		public string EncryptionKey { get; set; }

		public SettingsBase()
		{
			SettingsPath = null;
			EncryptionKey = null;
		}

        public abstract void ReadSettings(UserSettingsReader reader);
        public abstract void WriteSettings(UserSettingsWriter writer);
	}
}
