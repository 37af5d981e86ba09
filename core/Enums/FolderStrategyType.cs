namespace TorroVia.Core.Enums
{
	public enum FolderStrategyType
	{
		/// <summary>
		/// The only kind; FolderCleaningStrategy skips a folder of any other kind.
		/// </summary>
		DeleteContent,
	}
}
