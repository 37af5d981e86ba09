using CytaLin.Commons.Interfaces;
using System.IO;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// DeleteContent empties each folder and keeps it; a missing folder is skipped.
	/// </summary>
	public class FolderCleaningStrategy : CleaningStrategyBase
	{
		private readonly FolderStrategy[] _folders;

		public FolderCleaningStrategy(IBrowser browser, CleaningDataType type, FolderStrategy[] folders, ICytaLin log)
			: base(browser, type, log)
		{
			_folders = folders;
		}

		protected override bool DoCleanUp()
		{
			var success = true;
			foreach (var basePath in GetBasePaths())
			{
				foreach (var folder in _folders)
				{
					var folderPath = Path.Combine(basePath, folder.Path);
					// A folder of any other strategy type is left untouched.
					if (folder.StrategyType != FolderStrategyType.DeleteContent || !Directory.Exists(folderPath))
						continue;
					// Entries are deleted one by one, so the folder itself stays and one failure
					// does not stop the rest.
					foreach (var file in Directory.GetFiles(folderPath))
					{
						success &= TryDelete(file, () => File.Delete(file));
					}
					foreach (var subFolder in Directory.GetDirectories(folderPath))
					{
						// Recursive: the whole subtree goes.
						success &= TryDelete(subFolder, () => Directory.Delete(subFolder, true));
					}
				}
			}
			return success;
		}
	}
}
