namespace TorroVia.Core.Interfaces
{
	/// <summary>
	/// Nothing in the project defines or calls a backup strategy yet.
	/// </summary>
	public interface IBackupStrategy
	{
	}
}
