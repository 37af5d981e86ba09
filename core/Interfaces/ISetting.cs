using TorroVia.Core.Enums;

namespace TorroVia.Core.Interfaces
{
	public interface ISetting
	{
		SettingType SettingType { get; }
		bool GetValue();
		/// <summary>
		/// BoolSettingBase writes the value into every profile's setting file.
		/// </summary>
		void SetValue(bool value);
	}
}
