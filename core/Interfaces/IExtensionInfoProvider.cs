namespace TorroVia.Core.Interfaces
{
	/// <summary>
	/// BrowserExtensionInfoProvider skips any profile that does not implement this.
	/// </summary>
	public interface IExtensionInfoProvider
	{
		bool IsExtensionInstalled(string extensionId);
		bool IsExtensionActive(string extensionId);
	}
}
