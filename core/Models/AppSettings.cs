using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models
{
	public class AppSettings : IAppSettings
	{
		/// <summary>
		/// Comma-separated domains whose cookies are kept.
		/// </summary>
		public string ProtectedCookieDomains { get; set; }
	}
}
