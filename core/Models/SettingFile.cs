using CytaLin.Commons.Interfaces;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
	/// <summary>
	/// A setting file whose text is read once, when it is built.
	/// </summary>
	public abstract class SettingFile : ISettingFile
	{
		protected readonly ICytaLin _log;

		public string FullPath { get; }
		public string Content { get; protected set; }
		/// <summary>
		/// Null when the file was missing or unreadable, so every read gives its default.
		/// </summary>
		public bool ContentLoaded => Content != null;

		protected SettingFile(string fullPath, ICytaLin log)
		{
			FullPath = fullPath;
			_log = log;
			// Read once here; later changes to the file on disk are not seen by this instance.
			Content = FileHelper.LoadFileContent(fullPath, log)?.Content;
		}

		public abstract int ReadIntSetting(string path, int defaultValue);
		public abstract string ReadStringSetting(string path, string defaultValue);
		public abstract bool ReadBoolSetting(string path, bool defaultValue);
		public abstract void WriteBoolSetting(string path, bool value);
	}
}
