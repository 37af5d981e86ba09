using TorroVia.Core.Enums;

namespace TorroVia.Core.Models.Cleaning
{
	public class FolderStrategy
	{
		/// <summary>
		/// Relative to each base path; combined with it at cleanup.
		/// </summary>
		public string Path { get; }
		public FolderStrategyType StrategyType { get; }

		public FolderStrategy(string path, FolderStrategyType strategyType)
		{
			Path = path;
			StrategyType = strategyType;
		}
	}
}
