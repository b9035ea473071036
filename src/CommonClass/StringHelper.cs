/*
 * Small string conversions that never throw: a fallback for null or empty text, and lenient
 * integer parsing.
 */
namespace MESWebSite.CommonClass
{
    public static class StringHelper
    {
        public static string DefaultValue(string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static int To32Int(this string value)
        {
            int result;
            // TryParse leaves result at 0 on failure, so null, "", "abc" and overflow such as
            // "40000" passed to To16Int all give 0.
            int.TryParse(value, out result);
            return result;
        }

        public static short To16Int(this string value)
        {
            short result;
            short.TryParse(value, out result);
            return result;
        }
    }
}
