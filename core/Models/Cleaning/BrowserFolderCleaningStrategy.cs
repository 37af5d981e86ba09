using CytaLin.Commons.Interfaces;
using System.Collections.Generic;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// A FolderCleaningStrategy whose folders are relative to one base path instead of each profile.
	/// </summary>
	public class BrowserFolderCleaningStrategy : FolderCleaningStrategy
	{
		private readonly string _basePath;

		public BrowserFolderCleaningStrategy(IBrowser browser, CleaningDataType type, FolderStrategy[] folders, string basePath, ICytaLin log)
			: base(browser, type, folders, log)
		{
			_basePath = basePath;
		}

		protected override IEnumerable<string> GetBasePaths() => new[] { _basePath };
	}
}
