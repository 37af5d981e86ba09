/*
 * Chromium JSON setting file, used for Preferences, Local State and Secure Preferences.
 */
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models.Settings
{
	public class ChromiumSettingFile : JsonSettingFile
	{
		public ChromiumSettingFile(string fullPath, ICytaLin log) 
			: base(fullPath, log)
		{
		}
	}
}
