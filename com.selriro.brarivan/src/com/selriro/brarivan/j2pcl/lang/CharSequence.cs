/*
 * Character sequence contract offering length, indexed char access, start-to-end subsequences and
 * conversion to a string.
 */
using System;

namespace com.selriro.brarivan.j2pcl.lang
{
    public interface CharSequence
    {
        int length();

        char charAt(int index);

        CharSequence subSequence(int start, int end);

        String ToString();
    }
}
