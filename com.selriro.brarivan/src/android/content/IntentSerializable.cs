/*
 * Serializable holder that converts an Intent to a signed-byte array when it is built.
 */
using System;

using com.selriro.brarivan.j2pcl.io;
namespace android.content
{
    public class IntentSerializable : Serializable
    {
        const long serialVersionUID = -975051995628031699L;

        private readonly sbyte[] bIntent;

        public IntentSerializable(Intent aintent)
        {
            bIntent = aintent.doSerialize();
        }

        /// <summary>
        /// Builds a new Intent from the stored bytes on each call, leaving the bytes themselves
        /// unchanged.
        /// </summary>
        public virtual Intent createIntent() {
            return Intent.getInstance(bIntent);
        }
    }
}
