namespace TorroVia.Core.Interfaces
{
	public interface ISettingFile
	{
		string Content { get; }
		int ReadIntSetting(string path, int defaultValue);
		string ReadStringSetting(string path, string defaultValue);
		bool ReadBoolSetting(string path, bool defaultValue);
		void WriteBoolSetting(string path, bool value);
	}
}
