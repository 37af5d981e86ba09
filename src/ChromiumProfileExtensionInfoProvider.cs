using TorroVia.Chromium.Models.Settings;
using TorroVia.Core.Interfaces;
using CytaLin.Commons.Interfaces;
using ZetaLongPaths;


namespace TorroVia.Chromium.Models
{
    /// <summary>
    /// Reads extension state from the profile's "Secure Preferences" JSON.
    /// </summary>
    internal class ChromiumProfileExtensionInfoProvider : IExtensionInfoProvider
    {
        private readonly ICytaLin _log;
        private readonly ISettingFile _securePrefs;

        public ChromiumProfileExtensionInfoProvider(string profilePath, ICytaLin log)
        {
            _log = log;
            _securePrefs = new ChromiumSettingFile(ZlpPathHelper.Combine(profilePath, "Secure Preferences"), _log);
        }

        public bool IsExtensionActive(string extensionId)
        {
            // A missing state defaults to 1, so the extension counts as active. The browser writes
            // state 0 for a disabled extension, so only a state above 0 reads as active.
            return _securePrefs.ReadIntSetting("extensions.settings." + extensionId + ".state", 1) > 0;
        }

        /// <summary>
        /// Counts as installed only when a non-blank install_time is present.
        /// </summary>
        public bool IsExtensionInstalled(string extensionId)
        {
            var installTime = _securePrefs.ReadStringSetting("extensions.settings." + extensionId + ".install_time", string.Empty);
            return !string.IsNullOrWhiteSpace(installTime);
        }
    }
}
