using TorroVia.Core.Interfaces;

namespace TorroVia.Chromium.Interfaces
{
	public interface ILocalStateProvider
	{
		ISettingFile GetLocalStateFile();
	}
}
