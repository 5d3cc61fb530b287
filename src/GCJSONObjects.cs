using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// A JSON value as the leaderboard and sign-in code walks it: an OBJECT keeps its values in list with their
/// names at the same index in keys, an ARRAY keeps its items in list, and str, n and b hold a string, number
/// or bool. Text that does not parse gives a NULL value.
/// </summary>
public class GCJSONObjects
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public ArrayList list = new ArrayList();
	public ArrayList keys = new ArrayList();
	public string str = "";
	public double n;
	public bool b;

	public GCJSONObjects(string text)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text ?? ""))
			{
				Read(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	private GCJSONObjects(JsonElement element)
	{
		Read(element);
	}

	private void Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty property in element.EnumerateObject())
				{
					keys.Add(property.Name);
					list.Add(new GCJSONObjects(property.Value));
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(new GCJSONObjects(item));
				}
				break;
			case JsonValueKind.String:
				type = Type.STRING;
				str = element.GetString();
				break;
			case JsonValueKind.Number:
				type = Type.NUMBER;
				n = element.GetDouble();
				break;
			case JsonValueKind.True:
			case JsonValueKind.False:
				type = Type.BOOL;
				b = element.GetBoolean();
				break;
			default:
				type = Type.NULL;
				break;
		}
	}

	/// <summary>
	/// The value under a name of an OBJECT, or null.
	/// </summary>
	public GCJSONObjects GetField(string name)
	{
		int index = keys.IndexOf(name);
		return index < 0 ? null : (GCJSONObjects)list[index];
	}
}
