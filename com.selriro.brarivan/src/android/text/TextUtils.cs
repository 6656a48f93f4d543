namespace android.text
{
	/*
	 * A generic helper class for string processing
	 */
	public class TextUtils
	{
		/*
		 * Tells whether the string is empty
		 */
		public static bool isEmpty(string astr)
		{
			if (astr == null)
			{
				return true;
			}

			if (astr.Trim().Length <= 0)
			{
				return true;
			}

			return false;
		}
	}

}
