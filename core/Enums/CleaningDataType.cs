namespace TorroVia.Core.Enums
{
	/// <summary>
	/// Names what a strategy removes; it appears in every cleaning log message.
	/// </summary>
	public enum CleaningDataType
	{
		Cache,
		Cookies,
		DomCookies,
		DownloadList,
		SiteData,
	}
}
