// Stand-in for SimpleJSON (JSON.Parse and JSONNode): the members the game calls, with the parsing
// handed on to System.Text.Json (stand-in; not SimpleJSON's code).
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        // Undefined for a missing key or index (and for text that is not JSON).
        private readonly JsonElement m_Element;

        internal JSONNode(JsonElement element)
        {
            m_Element = element;
        }

        private bool Missing
        {
            get { return m_Element.ValueKind == JsonValueKind.Undefined; }
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (m_Element.ValueKind == JsonValueKind.Object && m_Element.TryGetProperty(key, out child))
                {
                    return new JSONNode(child);
                }
                return new JSONNode(default(JsonElement));
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (m_Element.ValueKind == JsonValueKind.Array && index >= 0 && index < m_Element.GetArrayLength())
                {
                    return new JSONNode(m_Element[index]);
                }
                return new JSONNode(default(JsonElement));
            }
        }

        // A string's text, a number's or bool's literal, "null" for null, "" for objects, arrays and missing nodes.
        public string Value
        {
            get
            {
                switch (m_Element.ValueKind)
                {
                    case JsonValueKind.String:
                        return m_Element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                    case JsonValueKind.Null:
                        return m_Element.GetRawText();
                    default:
                        return string.Empty;
                }
            }
        }

        // Numbers, also those sent as strings ("5"); anything else is 0.
        public int AsInt
        {
            get
            {
                double number;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return (int)number;
                }
                return 0;
            }
        }

        // This node when it is an array, else null.
        public JSONNode AsArray
        {
            get { return m_Element.ValueKind == JsonValueKind.Array ? this : null; }
        }

        public int Count
        {
            get
            {
                if (m_Element.ValueKind == JsonValueKind.Array)
                {
                    return m_Element.GetArrayLength();
                }
                if (m_Element.ValueKind == JsonValueKind.Object)
                {
                    int count = 0;
                    foreach (JsonProperty property in m_Element.EnumerateObject())
                    {
                        count++;
                    }
                    return count;
                }
                return 0;
            }
        }

        public static implicit operator string(JSONNode node)
        {
            return node == null || node.Missing ? null : node.Value;
        }

        // The node as JSON text (strings keep their quotes).
        public override string ToString()
        {
            return Missing ? string.Empty : m_Element.GetRawText();
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null)
            {
                return new JSONNode(default(JsonElement));
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(aJSON))
                {
                    return new JSONNode(document.RootElement.Clone());
                }
            }
            catch (JsonException)
            {
                return new JSONNode(default(JsonElement));
            }
        }
    }
}
