using System.Collections.Generic;
using System.Linq;

namespace TorroVia.Core.Helper
{
	public static class CookieHelper
	{
		/// <summary>
		/// A clause that selects every row except those of the excluded domains and their
		/// subdomains. Null when no non-blank domain is given, so every row is selected. Each
		/// domain goes in as a quoted literal with its single quotes doubled.
		/// </summary>
		public static string BuildWhereClauseFromExcludedDomains(IEnumerable<string> domains, string column)
		{
			var conditions = (domains ?? Enumerable.Empty<string>())
				.Where(domain => !string.IsNullOrWhiteSpace(domain))
				.Select(domain => domain.Replace("'", "''"))
				.Select(domain => $"{column} <> '{domain}' AND {column} NOT LIKE '%.{domain}'")
				.ToList();
			return conditions.Any() ? string.Join(" AND ", conditions) : null;
		}
	}
}
