/*
 * Keeps the encryption key given at construction in a protected field for subclasses.
 */
namespace com.selriro.brarivan.android
{
    public class UserSettingsWriter
    {
        protected string _encryptionKey;

        public UserSettingsWriter(string encryptionKey)
        {
            _encryptionKey = encryptionKey;
        }
    }
}
