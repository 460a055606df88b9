// Stand-in for JsonFx.Json (JsonWriter, JsonReader): object <-> JSON text with public fields, handing on to
// Newtonsoft.Json. Unknown members in the text are ignored, as App42 documents carry extra keys.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, JsonReader.Settings());
		}
	}

	public class JsonReader
	{
		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, Settings());
		}

		internal static JsonSerializerSettings Settings()
		{
			JsonSerializerSettings settings = new JsonSerializerSettings();
			settings.MissingMemberHandling = MissingMemberHandling.Ignore;
			settings.DateParseHandling = DateParseHandling.None;
			return settings;
		}
	}
}
