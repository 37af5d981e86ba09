/*
 * Cleans cache data at two scopes. File patterns and folder contents are cleaned through the
 * profile-level strategies. Further patterns and folders are resolved under the browser's user
 * data folder through the Browser* strategies. The four sub-strategies are added in a fixed order:
 * profile files, profile folders, browser files, browser folders.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models.Cleaning;
using CytaLin.Commons.Interfaces;
using System.Collections.Generic;
using ZetaLongPaths;

namespace TorroVia.Chromium.Models.Cleaning
{
	public class ChromiumCacheCleaningStrategy : MultiCleaningStrategy
	{
		/// <summary>
		/// Wildcard pattern matching files whose names end in -journal.
		/// </summary>
		private static readonly string[] _profileFiles = {
			"*-journal",
		};
		/// <summary>
		/// Paths relative to the user data folder, for example System Profile\*-journal.
		/// </summary>
		private static readonly string[] _browserFiles = {
			@"System Profile\*-journal",
			"CrashpadMetrics.*",
		};
		/// <summary>
		/// DeleteContent is applied to each listed folder.
		/// </summary>
		private static readonly FolderStrategy[] _profileFolders = {
			new FolderStrategy("Cache", FolderStrategyType.DeleteContent),
			new FolderStrategy("File System", FolderStrategyType.DeleteContent),
			new FolderStrategy("GPUCache", FolderStrategyType.DeleteContent),
			new FolderStrategy("Media Cache", FolderStrategyType.DeleteContent),
			new FolderStrategy("Service Worker", FolderStrategyType.DeleteContent),
			new FolderStrategy("Storage", FolderStrategyType.DeleteContent),
			new FolderStrategy("Thumbnails", FolderStrategyType.DeleteContent),
		};
		private static readonly FolderStrategy[] _browserFolders = {
			new FolderStrategy(@"ShaderCache\GPUCache", FolderStrategyType.DeleteContent),
			new FolderStrategy(@"System Profile\Cache", FolderStrategyType.DeleteContent),
		};

		public ChromiumCacheCleaningStrategy(ChromiumBrowserBase browser, ICytaLin log) : base(browser, CleaningDataType.Cache, log) { }

		protected override void InitCleaningStrategies(List<ICleaningStrategy> cleaningStrategies)
		{
			cleaningStrategies.Add(new FileCleaningStrategy(
				_browser,
				CleaningDataType,
				_profileFiles,
				_log));
			
			cleaningStrategies.Add(new FolderCleaningStrategy(
				_browser,
				CleaningDataType,
				_profileFolders,
				_log));
			
			// The cast succeeds because the constructor only accepts a ChromiumBrowserBase.
			cleaningStrategies.Add(new BrowserFileCleaningStrategy(
				_browser,
				CleaningDataType,
				_browserFiles,
				(_browser as ChromiumBrowserBase).GetBrowserUserDataPath(),
				_log));
			
			cleaningStrategies.Add(new BrowserFolderCleaningStrategy(
				_browser,
				CleaningDataType,
				_browserFolders,
				(_browser as ChromiumBrowserBase).GetBrowserUserDataPath(),
				_log));
		}
	}
}
