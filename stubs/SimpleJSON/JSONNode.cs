// Stand-in for the outside SimpleJSON library: its node types handed on to Newtonsoft.Json,
// with only the members that the game's scripts call. ToString() gives compact JSON text.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		internal abstract JToken Token { get; }

		internal static JSONNode Wrap(JToken token)
		{
			switch (token)
			{
				case null: return null;
				case JObject o: return new JSONClass(o);
				case JArray a: return new JSONArray(a);
				default: return new JSONData((JValue)token);
			}
		}

		public static JSONNode Parse(string json) => Wrap(JToken.Parse(json));

		public virtual JSONNode this[string key] => null;
		public virtual JSONNode this[int index] => null;
		public virtual string Value => Token.ToString(Formatting.None);
		public int AsInt => int.TryParse(Value, out var i) ? i : 0;

		public override string ToString() => Token.ToString(Formatting.None);

		public static implicit operator JSONNode(string s) => new JSONData(s);
		public static implicit operator string(JSONNode node) => node?.Value;
	}

	public class JSONClass : JSONNode
	{
		readonly JObject obj;
		public JSONClass() : this(new JObject()) { }
		internal JSONClass(JObject obj) { this.obj = obj; }
		internal override JToken Token => obj;
		/// <summary>
		/// A missing key gives null here, where SimpleJSON returns a lazy-creator node that only
		/// compares equal to null.
		/// </summary>
		public override JSONNode this[string key] => Wrap(obj[key]);
		public void Add(string key, JSONNode item) => obj[key] = item.Token;
	}

	public class JSONArray : JSONNode
	{
		readonly JArray array;
		public JSONArray() : this(new JArray()) { }
		internal JSONArray(JArray array) { this.array = array; }
		internal override JToken Token => array;
		/// <summary>
		/// An index out of range throws, as JArray does, where SimpleJSON returns a lazy-creator
		/// node.
		/// </summary>
		public override JSONNode this[int index] => Wrap(array[index]);
		public int Count => array.Count;
		public void Add(JSONNode item) => array.Add(item.Token);
	}

	public class JSONData : JSONNode
	{
		readonly JValue value;
		public JSONData(string s) : this(new JValue(s)) { }
		public JSONData(int i) : this(new JValue(i)) { }
		internal JSONData(JValue value) { this.value = value; }
		internal override JToken Token => value;
		public override string Value => value.Type == JTokenType.String ? (string)value : base.Value;
	}
}
