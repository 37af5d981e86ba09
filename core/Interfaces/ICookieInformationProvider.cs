using System.Collections.Generic;

namespace TorroVia.Core.Interfaces
{
	public interface ICookieInformationProvider
	{
		/// <summary>
		/// The SQLite provider gives an empty list when its database is missing or unreadable.
		/// </summary>
		IEnumerable<string> GetCookieHosts();
	}
}
