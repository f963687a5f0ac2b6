// Stand-in for MiniJSON (not its code): Json.Serialize and Json.Deserialize with MiniJSON's shapes
// (objects as Dictionary<string, object>, arrays as List<object>, whole numbers as long, other
// numbers as double, strings, bools, null). The reading and writing is done by Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        // The parsed value, or null when the text is not JSON.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    return Plain(JToken.ReadFrom(reader));
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = Plain(p.Value);
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token) list.Add(Plain(item));
                    return list;
                case JTokenType.Integer:
                    object v = ((JValue)token).Value;
                    // A whole number too large for long comes back here as a double; MiniJSON's
                    // own parser gives 0 for it.
                    return v is long ? v : (object)Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case JTokenType.Float:
                    return Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.String:
                    return (string)token;
                case JTokenType.Boolean:
                    return (bool)token;
                default:
                    return null;
            }
        }

        // Dictionaries become objects, other collections arrays; strings, bools and numbers are
        // written as such, anything else as its ToString().
        public static string Serialize(object obj)
        {
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            using (JsonTextWriter writer = new JsonTextWriter(sw))
            {
                writer.Formatting = Formatting.None;
                Write(writer, obj);
            }
            return sw.ToString();
        }

        static void Write(JsonWriter w, object o)
        {
            if (o == null) { w.WriteNull(); return; }
            if (o is string || o is char) { w.WriteValue(o.ToString()); return; }
            if (o is bool) { w.WriteValue((bool)o); return; }
            IDictionary dict = o as IDictionary;
            if (dict != null)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry e in dict)
                {
                    w.WritePropertyName(e.Key.ToString());
                    Write(w, e.Value);
                }
                w.WriteEndObject();
                return;
            }
            IEnumerable seq = o as IEnumerable;
            if (seq != null)
            {
                w.WriteStartArray();
                foreach (object item in seq) Write(w, item);
                w.WriteEndArray();
                return;
            }
            // A float is widened to double before it is written, so 0.1f comes out as
            // 0.10000000149011612 and a whole double such as 2.0 keeps its ".0"; MiniJSON writes
            // both with the round-trip "R" format, as 0.1 and 2.
            if (o is float || o is double || o is decimal) { w.WriteValue(Convert.ToDouble(o, CultureInfo.InvariantCulture)); return; }
            if (o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long)
            {
                w.WriteValue(Convert.ToInt64(o, CultureInfo.InvariantCulture));
                return;
            }
            if (o is ulong) { w.WriteValue((ulong)o); return; }
            w.WriteValue(o.ToString());
        }
    }
}
