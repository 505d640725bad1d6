// JSON replacement (not SimpleJSON): a read-only node over System.Text.Json. A missing key gives an
// empty node: no text, no items, number 0.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

public class JSONNode
{
	private readonly JsonElement element;

	private JSONNode(JsonElement element)
	{
		this.element = element;
	}

	public static JSONNode Parse(string aJSON)
	{
		using (JsonDocument document = JsonDocument.Parse(aJSON))
		{
			return new JSONNode(document.RootElement.Clone());
		}
	}

	/// <summary>
	/// This stub has only a getter. SimpleJSON's indexer can also be assigned, so nodes cannot be
	/// written here.
	/// </summary>
	public JSONNode this[string aKey]
	{
		get
		{
			JsonElement value;
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out value) ? new JSONNode(value) : new JSONNode(default(JsonElement));
		}
	}

	public IEnumerable<JSONNode> AsArray
	{
		get { return element.ValueKind == JsonValueKind.Array ? element.EnumerateArray().Select(e => new JSONNode(e)).ToList() : new List<JSONNode>(); }
	}

	public string Value
	{
		get
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Undefined:
					return null;
				default:
					return element.GetRawText();
			}
		}
	}

	public float AsFloat
	{
		get
		{
			float number;
			float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
			return number;
		}
	}

	public int AsInt
	{
		get { return (int)AsFloat; }
	}

	public static implicit operator string(JSONNode node)
	{
		return node == null ? null : node.Value;
	}
}
