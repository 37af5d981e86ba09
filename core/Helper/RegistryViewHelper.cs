using Microsoft.Win32;

namespace TorroVia.Core.Helper
{
	public static class RegistryViewHelper
	{
		public static RegistryKey Get32BitRegistryKey(string subKey, RegistryHive hive) => OpenKey(subKey, hive, RegistryView.Registry32);

		public static RegistryKey Get64BitRegistryKey(string subKey, RegistryHive hive) => OpenKey(subKey, hive, RegistryView.Registry64);

		/// <summary>
		/// Opens the key read-only in the given view; null when it is missing or cannot be opened.
		/// </summary>
		private static RegistryKey OpenKey(string subKey, RegistryHive hive, RegistryView view)
		{
			try
			{
				using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
					return baseKey.OpenSubKey(subKey);
			}
			catch
			{
				return null;
			}
		}
	}
}
