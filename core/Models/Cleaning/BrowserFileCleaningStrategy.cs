using CytaLin.Commons.Interfaces;
using System.Collections.Generic;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// A FileCleaningStrategy whose patterns are relative to one base path instead of each profile.
	/// </summary>
	public class BrowserFileCleaningStrategy : FileCleaningStrategy
	{
		private readonly string _basePath;

		public BrowserFileCleaningStrategy(IBrowser browser, CleaningDataType type, string[] patterns, string basePath, ICytaLin log)
			: base(browser, type, patterns, log)
		{
			_basePath = basePath;
		}

		protected override IEnumerable<string> GetBasePaths() => new[] { _basePath };
	}
}
