using System;
using System.Collections.Generic;
using System.Text;

namespace GalvoVik
{
    public static class TelnofenString
    {
        //-------------------------------------
        // 公開 Methods
        //-------------------------------------

        /// <summary>
        /// Every piece of source between an occurrence of start and the next end after it, in
        /// order; the scan goes on after that end. The flags keep the start and end markers in
        /// each piece. None found gives an empty array.
        /// </summary>
        public static string[] ParseString(string source, string start, string end, bool includeStart, bool includeEnd)
        {
            List<string> pieces = new List<string>();
            int index = 0;
            while (true)
            {
                int startIndex = source.IndexOf(start, index, StringComparison.Ordinal);
                if (startIndex < 0)
                    break;
                int endIndex = source.IndexOf(end, startIndex + start.Length, StringComparison.Ordinal);
                if (endIndex < 0)
                    break;

                int from = includeStart ? startIndex : startIndex + start.Length;
                int to = includeEnd ? endIndex + end.Length : endIndex;
                pieces.Add(source.Substring(from, to - from));

                index = endIndex + end.Length;
            }
            return pieces.ToArray();
        }

        /// <summary>
        /// The first piece that ParseString finds, or string.Empty when there is none.
        /// </summary>
        public static string ParseFirstString(string source, string start, string end, bool includeStart, bool includeEnd)
        {
            string[] pieces = ParseString(source, start, end, includeStart, includeEnd);
            if (pieces.Length > 0)
                return pieces[0];
            return string.Empty;
        }

        /// <summary>
        /// source without any of the given characters.
        /// </summary>
        public static string Remove(string source, params char[] chars)
        {
            StringBuilder builder = new StringBuilder(source.Length);
            foreach (char c in source)
            {
                if (Array.IndexOf(chars, c) < 0)
                    builder.Append(c);
            }
            return builder.ToString();
        }
    }
}
