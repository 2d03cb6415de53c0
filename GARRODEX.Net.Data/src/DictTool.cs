using System.Collections.Generic;

namespace GARRODEX.Util
{
    /// <summary>
    /// Lookups in message parameter dictionaries.
    /// </summary>
    public static class DictTool
    {
        /// <summary>
        /// The value under key, or null when the dictionary or the key is missing.
        /// </summary>
        public static object GetValue(Dictionary<byte, object> dict, byte key)
        {
            object value;
            if (dict != null && dict.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
