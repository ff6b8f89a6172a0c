// Stand-in for the SimpleJSON library, used by soloMenu.GetScores; the parsing is done by System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses JSON text. Malformed text throws System.Text.Json.JsonException.</summary>
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }
    }

    /// <summary>
    /// One JSON value. A missing key or index, or a lookup on a value that is not an object or array,
    /// gives an empty node (Count 0, Value ""), so chained lookups never throw.
    /// </summary>
    public class JSONNode
    {
        readonly JsonElement element; // ValueKind Undefined for a missing node

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
                    return new JSONNode(child);
                return new JSONNode(default(JsonElement));
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength())
                    return new JSONNode(element[index]);
                return new JSONNode(default(JsonElement));
            }
        }

        /// <summary>Items of an array; 0 for anything else.</summary>
        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
        }

        /// <summary>A string's text, a number's or boolean's literal text; "" for null, missing, objects and arrays.</summary>
        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.GetRawText();
                    default: return string.Empty;
                }
            }
        }
    }
}
