/*
 * Keeps the encryption key given at construction in a protected field for subclasses.
 */
namespace com.selriro.brarivan.android
{
    public class UserSettingsReader
    {
        protected string _encryptionKey;

        public UserSettingsReader(string encryptionKey)
        {
            _encryptionKey = encryptionKey;
        }
    }
}
