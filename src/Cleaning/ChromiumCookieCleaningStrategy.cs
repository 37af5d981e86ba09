/*
 * Clears the cookies table in each profile's Cookies database. Rows whose host_key belongs to a
 * protected domain from the app settings are excluded through a generated where clause.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models.Cleaning;
using CytaLin.Commons.Interfaces;
using System;

namespace TorroVia.Chromium.Models.Cleaning
{
	public class ChromiumCookieCleaningStrategy : TableCleaningStrategy
	{
		/// <summary>
		/// Static, so every instance's where clause reads whichever settings the most recent
		/// constructor stored.
		/// </summary>
		private static IAppSettings _appSettings;
		/// <summary>
		/// The where clause is passed as a method, so it is built when cleaning runs, not when this
		/// array is created.
		/// </summary>
		private static readonly CleaningTable[] _profileCookieTables = {
			new CleaningTable("Cookies", "cookies", GetCookieWhereClause), 
		};

		public ChromiumCookieCleaningStrategy(ChromiumBrowserBase browser, ICytaLin log, IAppSettings appSettings) 
			: base(browser, CleaningDataType.Cookies, _profileCookieTables, log)
		{
			_appSettings = appSettings;
		}

		private static string GetCookieWhereClause()
		{
			// ProtectedCookieDomains is a comma-separated list. If the settings or the list is
			// null, null is passed as the excluded domains.
			return CookieHelper.BuildWhereClauseFromExcludedDomains(
				_appSettings?.ProtectedCookieDomains?.Split(','),
				"host_key");
		}
	}
}
