/*
 * Serializes any object to JSON with Json.NET, using one fixed date format for every DateTime it
 * meets.
 */
using Newtonsoft.Json;

namespace MESClassLibrary
{
    public static class JSONTools
    {
        public static string ScriptSerialize(object obj)
        {
            // The format has no zone and no fraction, so a time of 09:30:15.750 is written as
            // 09:30:15 after its date part.
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss" });
        }

        /// <summary>
        /// Extension form, so any value can call ToSerializer(); it adds nothing to
        /// ScriptSerialize.
        /// </summary>
        public static string ToSerializer(this object obj)
        {
            return ScriptSerialize(obj);
        }
    }
}
