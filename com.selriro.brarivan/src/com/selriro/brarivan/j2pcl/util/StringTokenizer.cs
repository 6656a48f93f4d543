/*
 * Splits a string into tokens once, at construction, then hands them out in order through
 * hasMoreTokens and nextToken.
 */
using System;
using System.Text.RegularExpressions;

namespace com.selriro.brarivan.j2pcl.util
{
    public class StringTokenizer
    {
        private readonly J2CVector<String> vector = new J2CVector<String>();
        private int position;
        public StringTokenizer(String @string, String delimiters)
        {
            if (@string == null)
            {
                @string = "";
            }
            // Each delimiter character splits on its own and empty pieces are dropped, so "a,,b"
            // with "," gives a and b, and a null or empty input gives none.
            vector.AddRange(@string.Split(delimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            // Starts before the first token because nextToken advances before reading.
            position = -1;
        }
        internal bool hasMoreTokens()
        {
            return position < vector.Count - 1;
        }
        internal String nextToken()
        {
            // Calling past the last token throws ArgumentOutOfRangeException; check hasMoreTokens
            // first.
            position++;
            return vector[position];
        }
    }
}
