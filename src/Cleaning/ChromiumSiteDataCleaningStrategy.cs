/*
 * Cleans site data by deleting the contents of IndexedDB and two Service Worker subfolders, and by
 * clearing OriginInfoTable in QuotaManager and channel_id in Origin Bound Certs. Folders go first,
 * then tables.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models.Cleaning;
using CytaLin.Commons.Interfaces;
using System.Collections.Generic;
using ZetaLongPaths;

namespace TorroVia.Chromium.Models.Cleaning
{
	public class ChromiumSiteDataCleaningStrategy : MultiCleaningStrategy
	{
		private static readonly FolderStrategy[] _folderStrategies = {
			new FolderStrategy("IndexedDB", FolderStrategyType.DeleteContent),
			new FolderStrategy(@"Service Worker\CacheStorage", FolderStrategyType.DeleteContent),
			new FolderStrategy(@"Service Worker\ScriptCache", FolderStrategyType.DeleteContent)
		};
		/// <summary>
		/// These tables get no where-clause delegate, unlike the cookie table in the cookie
		/// strategy.
		/// </summary>
		private static readonly CleaningTable[] _cleaningTables = {
			new CleaningTable("QuotaManager", "OriginInfoTable"),
			new CleaningTable("Origin Bound Certs", "channel_id")
		};

		public ChromiumSiteDataCleaningStrategy(ChromiumBrowserBase browser, ICytaLin log) 
			: base(browser, CleaningDataType.SiteData, log)
		{ }

		protected override void InitCleaningStrategies(List<ICleaningStrategy> cleaningStrategies)
		{
			cleaningStrategies.Add(new FolderCleaningStrategy(
				_browser,
				CleaningDataType,
				_folderStrategies,
				_log));
			
			cleaningStrategies.Add(new TableCleaningStrategy(
				_browser,
				CleaningDataType,
				_cleaningTables,
				_log));
		}
	}
}
