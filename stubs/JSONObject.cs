// A replacement for JSONObject, the JSON library that the game's scripts call: only the members that
// they use, written from those callers; the parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

public class JSONObject {
	public enum Type { NULL, BOOL, NUMBER, STRING, ARRAY, OBJECT }

	public Type type = Type.OBJECT;
	public bool b;
	public double n;
	public string str;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();

	/// <summary>
	/// An empty object.
	/// </summary>
	public JSONObject(){
	}

	public JSONObject(double number){
		type = Type.NUMBER;
		n = number;
	}

	public JSONObject(string json){
		using(JsonDocument document = JsonDocument.Parse(json)) Read(document.RootElement);
	}

	JSONObject(JsonElement element){
		Read(element);
	}

	void Read(JsonElement element){
		switch(element.ValueKind){
			case JsonValueKind.Object:
				foreach(JsonProperty field in element.EnumerateObject()) AddField(field.Name, new JSONObject(field.Value));
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach(JsonElement item in element.EnumerateArray()) list.Add(new JSONObject(item));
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
	/// Null when the field is absent.
	/// </summary>
	public JSONObject this[string key] {
		get {
			int i = keys.IndexOf(key);
			return i < 0 ? null : list[i];
		}
	}

	public JSONObject this[int index] { get { return list[index]; } }

	public bool HasField(string key){
		return keys.Contains(key);
	}

	public void AddField(string key, JSONObject value){
		keys.Add(key);
		list.Add(value);
	}

	public void SetField(string key, JSONObject value){
		int i = keys.IndexOf(key);
		if(i < 0) AddField(key, value);
		else list[i] = value;
	}

	/// <summary>
	/// Compact JSON text.
	/// </summary>
	public override string ToString(){
		switch(type){
			case Type.BOOL: return b ? "true" : "false";
			case Type.NUMBER: return n.ToString(CultureInfo.InvariantCulture);
			case Type.STRING: return JsonSerializer.Serialize(str);
			case Type.ARRAY: return "[" + string.Join(",", list) + "]";
			case Type.OBJECT: return "{" + string.Join(",", keys.Select((key, i) => JsonSerializer.Serialize(key) + ":" + list[i])) + "}";
		}
		return "null";
	}

	public override bool Equals(object other){
		return other is JSONObject && other.ToString() == ToString();
	}

	public override int GetHashCode(){
		return ToString().GetHashCode();
	}
}
