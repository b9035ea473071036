// Stand-in for Microsoft.JScript (not shipped by Mono at run time): only the member the site calls.
using System;
using System.Text;

namespace Microsoft.JScript
{
    public class GlobalObject
    {
        /// <summary>
        /// Decodes the output of JavaScript escape(): %XX and %uXXXX; anything else stays as it is.
        /// </summary>
        public static string unescape(object @string)
        {
            string s = Convert.ToString(@string);
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                int code;
                if (s[i] == '%' && i + 5 < s.Length && s[i + 1] == 'u' && TryHex(s.Substring(i + 2, 4), out code))
                {
                    sb.Append((char)code);
                    i += 5;
                }
                else if (s[i] == '%' && i + 2 < s.Length && TryHex(s.Substring(i + 1, 2), out code))
                {
                    sb.Append((char)code);
                    i += 2;
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        private static bool TryHex(string hex, out int code)
        {
            return int.TryParse(hex, System.Globalization.NumberStyles.AllowHexSpecifier, null, out code);
        }
    }
}
