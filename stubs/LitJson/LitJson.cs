// Stand-in for LitJson (the JSON library the game ships as source): the reader of tokens and the
// mapper to JsonData that the scripts call, with the parsing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace LitJson
{
    public enum JsonToken { None, ObjectStart, PropertyName, ObjectEnd, ArrayStart, ArrayEnd, Int, Double, String, Boolean, Null }

    // Reads the tokens of one JSON value after another: several top-level objects may follow each other.
    public class JsonReader
    {
        readonly List<KeyValuePair<JsonToken, object>> tokens = new List<KeyValuePair<JsonToken, object>>();
        int position = -1;

        /// <summary>
        /// This stub tokenizes the whole text here, so malformed JSON throws from the constructor,
        /// where LitJson's reader throws only once Read reaches the fault.
        /// </summary>
        public JsonReader(string json)
        {
            var reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json), new JsonReaderOptions { AllowMultipleValues = true });
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.StartObject: Add(JsonToken.ObjectStart, null); break;
                    case JsonTokenType.EndObject: Add(JsonToken.ObjectEnd, null); break;
                    case JsonTokenType.StartArray: Add(JsonToken.ArrayStart, null); break;
                    case JsonTokenType.EndArray: Add(JsonToken.ArrayEnd, null); break;
                    case JsonTokenType.PropertyName: Add(JsonToken.PropertyName, reader.GetString()); break;
                    case JsonTokenType.String: Add(JsonToken.String, reader.GetString()); break;
                    case JsonTokenType.Number:
                        if (reader.TryGetInt32(out int i)) Add(JsonToken.Int, i); else Add(JsonToken.Double, reader.GetDouble());
                        break;
                    case JsonTokenType.True: case JsonTokenType.False: Add(JsonToken.Boolean, reader.GetBoolean()); break;
                    default: Add(JsonToken.Null, null); break;
                }
            }
        }

        void Add(JsonToken token, object value) { tokens.Add(new KeyValuePair<JsonToken, object>(token, value)); }

        public JsonToken Token { get { return position < tokens.Count ? tokens[position].Key : JsonToken.None; } }
        public object Value { get { return position < tokens.Count ? tokens[position].Value : null; } }
        public bool Read() { return ++position < tokens.Count; }
    }

    public class JsonData
    {
        readonly JsonElement element;

        public JsonData(JsonElement element) { this.element = element; }

        public JsonData this[string property] { get { return new JsonData(element.GetProperty(property)); } }
        public JsonData this[int index] { get { return new JsonData(element[index]); } }

        /// <summary>
        /// Objects and arrays give their raw JSON text here, where LitJson gives "JsonData object"
        /// or "JsonData array".
        /// </summary>
        public override string ToString()
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            return new JsonData(doc.RootElement.Clone());
        }
    }
}
