/*
 * Cleans the download list in three steps. It deletes the DownloadMetadata file and clears the
 * downloads and downloads_url_chains tables in the History database. Then it deletes each
 * profile's manifest file, whose name is read from that profile's CURRENT file.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models.Cleaning;
using CytaLin.Commons.Interfaces;
using System.Collections.Generic;
using System.IO;

namespace TorroVia.Chromium.Models.Cleaning
{
	public class ChromiumDownloadListCleaningStrategy : MultiCleaningStrategy
	{
		private static readonly string[] _files =
		{
			"DownloadMetadata",
		};

		private static readonly CleaningTable[] _tables =
		{
			new CleaningTable("History", "downloads"),
			new CleaningTable("History", "downloads_url_chains")
		};

		public ChromiumDownloadListCleaningStrategy(ChromiumBrowserBase browser, ICytaLin log) : base(browser, CleaningDataType.DownloadList, log) { }

		protected override void InitCleaningStrategies(List<ICleaningStrategy> cleaningStrategies)
		{
			cleaningStrategies.Add(new FileCleaningStrategy(
				_browser,
				CleaningDataType,
				_files,
				_log));
			
			cleaningStrategies.Add(new TableCleaningStrategy(
				_browser,
				CleaningDataType,
				_tables,
				_log));
		}

		protected override bool DoCleanUp()
		{
			// && short-circuits, so manifests are removed only when the file and table cleaning
			// succeeded.
			return base.DoCleanUp() && RemoveManifest();
		}

		/// <summary>
		/// Tries every profile even after a failed delete, and returns false if any deletion threw.
		/// </summary>
		private bool RemoveManifest()
		{
			bool success = true;
			var profiles = _browser.GetProfiles();
			foreach (var profile in profiles)
			{
				var manifest = GetManifest(profile);
				// A profile without a readable CURRENT file gives a null path, and
				// File.Exists(null) returns false, so that profile is skipped.
				if (File.Exists(manifest))
				{
					try
					{
						File.Delete(manifest);
					}
					catch (System.Exception e)
					{
						_log?.Error($"Error while deleting {manifest}, ChromiumDownloadListCleaningStrategy", e);
						success = false;
					}
				}
			}
			return success;
		}

		private string GetManifest(IProfile profile)
		{
			var currentFile = FileHelper.LoadFileContent(Path.Combine(profile.FullPath, "CURRENT"), _log);
			if (currentFile == null) return null;
			// Only newline characters are removed. For example, CURRENT containing "NAME\n" gives
			// the path profile\NAME.
			return Path.Combine(profile.FullPath, currentFile.Content.Replace("\n", ""));
		}
	}
}
