using CytaLin.Commons.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using TorroVia.Core.Helper;

namespace TorroVia.Core.Models
{
	/// <summary>
	/// Settings addressed by dotted paths in a JSON file. A missing file, key or unparsable content
	/// gives the default.
	/// </summary>
	public class JsonSettingFile : SettingFile
	{
		public JsonSettingFile(string fullPath, ICytaLin log)
			: base(fullPath, log)
		{
		}

		public override int ReadIntSetting(string path, int defaultValue)
		{
			return int.TryParse(ReadStringSetting(path, null), out var value) ? value : defaultValue;
		}

		public override bool ReadBoolSetting(string path, bool defaultValue)
		{
			return bool.TryParse(ReadStringSetting(path, null), out var value) ? value : defaultValue;
		}

		public override string ReadStringSetting(string path, string defaultValue)
		{
			try
			{
				return (ContentLoaded ? JsonHelper.GetStringValuefromJson(Content, path) : null) ?? defaultValue;
			}
			catch (Exception e)
			{
				_log?.Debug($"Could not read {path} from {FullPath}", e);
				return defaultValue;
			}
		}

		/// <summary>
		/// Writes the value at the dotted path, creating missing objects, and saves the file.
		/// </summary>
		public override void WriteBoolSetting(string path, bool value)
		{
			var root = ContentLoaded ? JObject.Parse(Content) : new JObject();
			var keys = path.Split('.');
			var node = root;
			foreach (var key in keys.Take(keys.Length - 1))
			{
				if (!(node[key] is JObject child))
				{
					node[key] = child = new JObject();
				}
				node = child;
			}
			node[keys.Last()] = value;
			Content = root.ToString(Formatting.None);
			File.WriteAllText(FullPath, Content);
		}
	}
}
