// Stand-in for SimpleJSON as bundled with the App42 Unity SDK (its array type is named JArray): builds a JSON
// tree of objects, arrays and strings, held as a Newtonsoft.Json token; ToString writes it as JSON.
using Newtonsoft.Json;
using NJ = Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public class JSONNode
	{
		internal readonly NJ.JToken token;

		internal JSONNode(NJ.JToken token)
		{
			this.token = token;
		}

		public override string ToString()
		{
			return token.ToString(Formatting.None);
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONNode(new NJ.JValue(value));
		}
	}

	public class JSONClass : JSONNode
	{
		public JSONClass() : base(new NJ.JObject())
		{
		}

		public void Add(string key, JSONNode item)
		{
			((NJ.JObject)token)[key] = item.token;
		}
	}

	public class JArray : JSONNode
	{
		public JArray() : base(new NJ.JArray())
		{
		}

		public void Add(JSONNode item)
		{
			((NJ.JArray)token).Add(item.token);
		}
	}
}
