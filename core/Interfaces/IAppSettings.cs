namespace TorroVia.Core.Interfaces
{
	public interface IAppSettings
	{
		/// <summary>
		/// Handed by ChromeBrowser to its cookie cleaning strategy; may be empty.
		/// </summary>
		string ProtectedCookieDomains { get; }
	}
}
