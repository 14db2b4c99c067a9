// Small replacement for the fastJSON parser, handing on to System.Text.Json: objects come back as
// Dictionary<string, object>, arrays as ArrayList and numbers as the strings the old parser gave.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace fastJSON
{
	public class JSON
	{
		public static readonly JSON Instance = new JSON();

		public object Parse(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return Convert(document.RootElement);
			}
		}

		static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject()) table[property.Name] = Convert(property.Value);
					return table;
				case JsonValueKind.Array:
					var list = new ArrayList();
					foreach (JsonElement item in element.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number: return element.GetRawText();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
