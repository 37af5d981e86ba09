using Newtonsoft.Json.Linq;

namespace TorroVia.Core.Helper
{
	public static class JsonHelper
	{
		/// <summary>
		/// The token at the dotted path as a string: a value as its text, an object or array as its
		/// JSON text. Null when the path is absent.
		/// </summary>
		public static string GetStringValuefromJson(string json, string path)
		{
			var token = JObject.Parse(json).SelectToken(path);
			return token is JValue value ? value.Value?.ToString() : token?.ToString();
		}
	}
}
