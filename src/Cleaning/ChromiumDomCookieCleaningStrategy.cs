/*
 * Cleans DOM storage by deleting the contents of the Local Storage folder, tagged as the
 * DomCookies data type.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Models.Cleaning;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Chromium.Models.Cleaning
{
	public class ChromiumDomCookieCleaningStrategy : FolderCleaningStrategy
	{
		private static readonly FolderStrategy[] _folders = {
			new FolderStrategy("Local Storage", FolderStrategyType.DeleteContent), 
		};

		public ChromiumDomCookieCleaningStrategy(ChromiumBrowserBase browser, ICytaLin log) 
			: base(browser, CleaningDataType.DomCookies, _folders, log)
		{ }
	}
}
