namespace TorroVia.Core.Enums
{
	/// <summary>
	/// Only Chrome exists; ChromeBrowser.GetBrowserType returns it.
	/// </summary>
	public enum BrowserType
	{
		Chrome,
	}
}
