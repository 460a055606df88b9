// Stand-in for JsonFx.Json (JsonWriter, JsonReader): object <-> JSON text with public fields, handing on to
// Newtonsoft.Json. Unknown members in the text are ignored (Newtonsoft's default), as App42 documents carry extra
// keys; date-like strings stay strings.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonReader.Settings);
		}
	}

	public class JsonReader
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, Settings);
		}
	}
}
