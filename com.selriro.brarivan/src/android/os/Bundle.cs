/*
 * Serializable key-value store for saved state, with typed put and get pairs for long, string and
 * Parcelable values, plus removal of a single key.
 */
using com.selriro.brarivan.j2pcl.io;

namespace android.os
{
  using System;
  
 
  public interface Bundle : Serializable
  {
	  void remove(String instanceStateAppInstance);

	  void putParcelable(String instanceStateAppInstance, android.os.Parcelable appinstance);

	  Parcelable getParcelable(String key);

	  long getLong(String instanceStateCurrentTransaction);

		String getString(String instanceStateCustomTitle);

	  void putLong(String instanceStateCurrentTransaction, long id);

	  void putString(String instanceStateCustomTitle, String customTitle);
  }
}
