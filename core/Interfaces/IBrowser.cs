using System.Collections.Generic;

namespace TorroVia.Core.Interfaces
{
	public interface IBrowser
	{
		IEnumerable<IProfile> GetProfiles();
		/// <summary>
		/// BoolSettingBase reads and writes the same key in each of these files.
		/// </summary>
		IEnumerable<ISettingFile> GetAllProfileSettingFiles();
	}
}
