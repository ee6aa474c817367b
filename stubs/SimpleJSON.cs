// Stand-in for the SimpleJSON parser: the members the scripts use, handing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonDocument.Parse(json).RootElement);
    }

    public class JSONNode : IEnumerable<JSONNode>
    {
        readonly JsonElement value;
        internal JSONNode(JsonElement value) { this.value = value; }

        public JSONNode this[string key] => new JSONNode(value.GetProperty(key));
        public JSONNode this[int index] => new JSONNode(value[index]);
        public JSONNode AsArray => this;

        /// <summary>Numbers and numeric strings alike, as SimpleJSON reads them.</summary>
        public int AsInt => (int)(value.ValueKind == JsonValueKind.String ? double.Parse(value.GetString(), System.Globalization.CultureInfo.InvariantCulture) : value.GetDouble());

        public IEnumerator<JSONNode> GetEnumerator() => value.EnumerateArray().Select(e => new JSONNode(e)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
