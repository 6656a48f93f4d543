/*
 * Replaces each non-overlapping occurrence of orgItem with newItem, scanning left to right with
 * ordinal matching. A null input string returns nullValue, and an empty or null orgItem or a null
 * newItem returns the input unchanged. For example, ("a.b.c", ".", "/") gives "a/b/c".
 */
using System;
using System.Text;


namespace weldedex.brarivan.toolkit
{
    
    public class ChangeString
	{
        public static String change(String @string, String orgItem, String newItem, String nullValue)
		{
			if (@string == null)
			{
				return nullValue;
			}
			if (orgItem == null || orgItem.Length == 0 || newItem == null)
			{
				return @string;
			}
			StringBuilder newstring = new StringBuilder(@string.Length + 1);

            int pos;
			while ((pos = @string.IndexOf(orgItem, StringComparison.Ordinal)) >= 0)
			{
				newstring.Append(@string.Substring(0, pos));
				newstring.Append(newItem);
				@string = @string.Substring(pos + orgItem.Length);
			}
			newstring.Append(@string);

			return newstring.ToString();
		}
	}
}
