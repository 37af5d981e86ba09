using CytaLin.Commons.Interfaces;
using System.IO;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// Deletes the files that each pattern matches; a pattern may name a subfolder and hold
	/// wildcards in its file name.
	/// </summary>
	public class FileCleaningStrategy : CleaningStrategyBase
	{
		private readonly string[] _patterns;

		public FileCleaningStrategy(IBrowser browser, CleaningDataType type, string[] patterns, ICytaLin log)
			: base(browser, type, log)
		{
			_patterns = patterns;
		}

		protected override bool DoCleanUp()
		{
			var success = true;
			foreach (var basePath in GetBasePaths())
			{
				foreach (var pattern in _patterns)
				{
					var folder = Path.Combine(basePath, Path.GetDirectoryName(pattern));
					if (!Directory.Exists(folder))
						continue;
					foreach (var file in Directory.GetFiles(folder, Path.GetFileName(pattern)))
					{
						success &= TryDelete(file, () => File.Delete(file));
					}
				}
			}
			return success;
		}
	}
}
