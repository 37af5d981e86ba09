using System.Linq;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each strategy from GetCleaningStrategies, on a laid-out user data folder: what it names goes,
	/// what it does not name stays.
	/// </summary>
	public class CleaningTests
	{
		/// <summary>
		/// Single throws unless exactly one strategy has the type. A null appSettings is passed on
		/// to Browser as is.
		/// </summary>
		private static bool Clean(BrowserFolder folder, CleaningDataType type, IAppSettings appSettings = null)
		{
			return folder.Browser(appSettings).GetCleaningStrategies().Single(strategy => strategy.CleaningDataType == type).CleanUp();
		}

		[Fact]
		public void CacheDeletesJournalsAndEmptiesCacheFoldersOfProfilesAndUserData()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				folder.Write(@"Default/History-journal", "");
				folder.Write(@"Default/Cache/sub/data", "");
				folder.Write(@"Default/Service Worker/data", "");
				// Journals and caches outside the profiles, and files at the user data root, are
				// cleaned too.
				folder.Write(@"System Profile/Cookies-journal", "");
				folder.Write(@"System Profile/Cache/data", "");
				folder.Write(@"ShaderCache/GPUCache/data", "");
				folder.Write(@"CrashpadMetrics.pma", "");
				// Databases sharing a journal's name must survive, since only the -journal files
				// go.
				folder.Write(@"Default/History", "");
				folder.Write(@"System Profile/Cookies", "");

				Assert.True(Clean(folder, CleaningDataType.Cache));

				Assert.False(folder.Exists(@"Default/History-journal"));
				Assert.False(folder.Exists(@"System Profile/Cookies-journal"));
				Assert.False(folder.Exists(@"CrashpadMetrics.pma"));
				Assert.All(new[] { @"Default/Cache", @"Default/Service Worker", @"System Profile/Cache", @"ShaderCache/GPUCache" },
					path => Assert.True(folder.IsEmptyFolder(path)));
				Assert.True(folder.Exists(@"Default/History") && folder.Exists(@"System Profile/Cookies"));
			}
		}

		[Fact]
		public void CookiesKeepTheProtectedDomainsAndTheirSubdomainsOnly()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				// b''ad.net is SQL for b'ad.net, so a quote in a protected domain must still
				// match. Subdomains stay, but notkeep.org and keep.org.evil.com do not.
				const string cookies = "CREATE TABLE cookies (host_key TEXT); INSERT INTO cookies VALUES "
					+ "('keep.org'), ('.keep.org'), ('www.keep.org'), ('notkeep.org'), ('keep.org.evil.com'), ('b''ad.net'), ('other.com')";
				folder.Sql(@"Default/Cookies", cookies);

				Assert.True(Clean(folder, CleaningDataType.Cookies, new AppSettings { ProtectedCookieDomains = "keep.org,b'ad.net" }));
				Assert.Equal(new[] { "keep.org", ".keep.org", "www.keep.org", "b'ad.net" }, folder.Sql(@"Default/Cookies", "SELECT host_key FROM cookies"));

				// Settings with no protected domains, or no settings at all, keep nothing.
				Assert.True(Clean(folder, CleaningDataType.Cookies, new AppSettings()));
				Assert.Empty(folder.Sql(@"Default/Cookies", "SELECT host_key FROM cookies"));

				folder.Sql(@"Default/Cookies", "INSERT INTO cookies VALUES ('keep.org')");
				Assert.True(Clean(folder, CleaningDataType.Cookies));
				Assert.Empty(folder.Sql(@"Default/Cookies", "SELECT host_key FROM cookies"));
			}
		}

		[Fact]
		public void DomStorageEmptiesLocalStorage()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				folder.Write(@"Default/Local Storage/leveldb/000003.log", "");
				folder.Write(@"Default/Session Storage/000003.log", "");

				// Session Storage is not part of this type and stays.
				Assert.True(Clean(folder, CleaningDataType.DomCookies));

				Assert.True(folder.IsEmptyFolder(@"Default/Local Storage"));
				Assert.True(folder.Exists(@"Default/Session Storage/000003.log"));
			}
		}

		[Fact]
		public void DownloadListDeletesMetadataDownloadTablesAndTheManifest()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				folder.Write(@"Default/DownloadMetadata", "");
				// Only the manifest named in CURRENT is deleted, so MANIFEST-000002 stays.
				folder.Write(@"Default/CURRENT", "MANIFEST-000001\n");
				folder.Write(@"Default/MANIFEST-000001", "");
				folder.Write(@"Default/MANIFEST-000002", "");
				folder.Sql(@"Default/History", "CREATE TABLE downloads (id TEXT); CREATE TABLE downloads_url_chains (id TEXT); CREATE TABLE urls (id TEXT);"
					+ "INSERT INTO downloads VALUES ('1'); INSERT INTO downloads_url_chains VALUES ('1'); INSERT INTO urls VALUES ('1')");

				Assert.True(Clean(folder, CleaningDataType.DownloadList));

				Assert.False(folder.Exists(@"Default/DownloadMetadata"));
				Assert.False(folder.Exists(@"Default/MANIFEST-000001"));
				Assert.True(folder.Exists(@"Default/MANIFEST-000002"));
				// Only the download tables are emptied, and urls keeps its row.
				Assert.Equal(new[] { "0", "0", "1" }, folder.Sql(@"Default/History",
					"SELECT COUNT(*) FROM downloads UNION ALL SELECT COUNT(*) FROM downloads_url_chains UNION ALL SELECT COUNT(*) FROM urls"));
			}
		}

		[Fact]
		public void SiteDataEmptiesItsFoldersAndTablesAndSkipsAMissingDatabase()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				folder.Write(@"Default/IndexedDB/site/data", "");
				folder.Write(@"Default/Service Worker/CacheStorage/data", "");
				folder.Write(@"Default/Service Worker/ScriptCache/data", "");
				folder.Write(@"Default/Service Worker/Database/data", "");
				folder.Sql(@"Default/QuotaManager", "CREATE TABLE OriginInfoTable (origin TEXT); CREATE TABLE HostQuotaTable (host TEXT);"
					+ "INSERT INTO OriginInfoTable VALUES ('a'); INSERT INTO HostQuotaTable VALUES ('a')");

				Assert.True(Clean(folder, CleaningDataType.SiteData));

				Assert.All(new[] { @"Default/IndexedDB", @"Default/Service Worker/CacheStorage", @"Default/Service Worker/ScriptCache" },
					path => Assert.True(folder.IsEmptyFolder(path)));
				// Service Worker/Database is not among the emptied folders.
				Assert.True(folder.Exists(@"Default/Service Worker/Database/data"));
				// Only OriginInfoTable is emptied, and HostQuotaTable keeps its row.
				Assert.Equal(new[] { "0", "1" }, folder.Sql(@"Default/QuotaManager",
					"SELECT COUNT(*) FROM OriginInfoTable UNION ALL SELECT COUNT(*) FROM HostQuotaTable"));
				// A missing Origin Bound Certs database is skipped without failing and is not
				// created.
				Assert.False(folder.Exists(@"Default/Origin Bound Certs"));
			}
		}

		[Fact]
		public void ADatabaseWithoutTheNamedTableFailsTheCleanUpButTheRestIsStillDone()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				folder.Write(@"Default/IndexedDB/site/data", "");
				folder.Sql(@"Default/QuotaManager", "CREATE TABLE HostQuotaTable (host TEXT)");

				// The missing OriginInfoTable makes CleanUp return false, yet the folders are
				// still emptied.
				Assert.False(Clean(folder, CleaningDataType.SiteData));

				Assert.True(folder.IsEmptyFolder(@"Default/IndexedDB"));
			}
		}
	}
}
