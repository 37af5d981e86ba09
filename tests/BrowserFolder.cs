using CytaLin.Commons;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorroVia.Chromium.Models;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// An installed browser for one test: the uninstall key in the registry, an install folder with
	/// Application\chrome.exe, and a user data folder under a temp XDG_DATA_HOME whose Local State
	/// lists the given profiles, each with its Preferences; the first is the last used.
	/// </summary>
	public sealed class BrowserFolder : IDisposable
	{
		private const string _uninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome";
		public const string RegistryVersion = "120.0.6099.71";

		// RemoveInstallPathSuffix lower-cases the install path, so the folder's path is lower-case.
		public readonly string Root = Path.Combine(Path.GetTempPath(), "torrovia-" + Guid.NewGuid().ToString("N")).ToLower();
		public string Executable => Path.Combine(Root, "Application", "chrome.exe");
		public string UserData => Path.Combine(Root, "data", "Google", "Chrome", "User Data");

		public BrowserFolder(params string[] profiles)
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
			Write(Executable, "");
			using (var key = Registry.CurrentUser.CreateSubKey(_uninstallKey))
			{
				key.SetValue("InstallLocation", Root + @"\Application");
				key.SetValue("DisplayVersion", RegistryVersion);
			}
			var infoCache = string.Join(",", profiles.Select(name => $"\"{name}\":{{}}"));
			Write("Local State", $"{{\"profile\":{{\"last_used\":\"{profiles.FirstOrDefault()}\",\"info_cache\":{{{infoCache}}}}}}}");
			foreach (var name in profiles)
				Write(Path.Combine(name, "Preferences"), "{}");
		}

		public ChromeBrowser Browser(IAppSettings appSettings = null) => new ChromeBrowser(new ConsoleLog(), new RecommendationService(), appSettings);

		/// <summary>
		/// Writes a file, its path relative to the user data folder unless rooted.
		/// </summary>
		public string Write(string path, string content)
		{
			path = Path.Combine(UserData, path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, content);
			return path;
		}

		public bool Exists(string path) => File.Exists(Path.Combine(UserData, path));

		public bool IsEmptyFolder(string path) => !Directory.EnumerateFileSystemEntries(Path.Combine(UserData, path)).Any();

		/// <summary>
		/// Runs the statements on a SQLite database under the user data folder and returns the first
		/// column of what they select.
		/// </summary>
		public List<string> Sql(string database, string sql)
		{
			var path = Path.Combine(UserData, database);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			var rows = new List<string>();
			using (var connection = new SqliteConnection($"Data Source={path};Pooling=False"))
			using (var command = connection.CreateCommand())
			{
				connection.Open();
				command.CommandText = sql;
				using (var reader = command.ExecuteReader())
					while (reader.Read())
						rows.Add(reader.GetString(0));
			}
			return rows;
		}

		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree(_uninstallKey, false);
			Directory.Delete(Root, true);
		}
	}
}
