// Stand-in for SimpleJSON as bundled with the App42 Unity SDK (its array type is named JArray): builds a JSON
// tree of objects, arrays and strings; ToString writes it as JSON through Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using NJ = Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		internal abstract NJ.JToken ToJToken();

		public override string ToString()
		{
			return ToJToken().ToString(Formatting.None);
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONData(value);
		}
	}

	internal class JSONData : JSONNode
	{
		private string value;

		public JSONData(string value)
		{
			this.value = value;
		}

		internal override NJ.JToken ToJToken()
		{
			return new NJ.JValue(value);
		}
	}

	public class JSONClass : JSONNode
	{
		private Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

		public void Add(string key, JSONNode item)
		{
			items[key] = item;
		}

		internal override NJ.JToken ToJToken()
		{
			NJ.JObject result = new NJ.JObject();
			foreach (KeyValuePair<string, JSONNode> item in items)
			{
				result[item.Key] = item.Value.ToJToken();
			}
			return result;
		}
	}

	public class JArray : JSONNode
	{
		private List<JSONNode> items = new List<JSONNode>();

		public void Add(JSONNode item)
		{
			items.Add(item);
		}

		internal override NJ.JToken ToJToken()
		{
			NJ.JArray result = new NJ.JArray();
			foreach (JSONNode item in items)
			{
				result.Add(item.ToJToken());
			}
			return result;
		}
	}
}
