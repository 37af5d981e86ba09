/*
 * Describes one browser profile: its folder name, full path and whether it was the last used one.
 * It also answers cookie and extension questions through providers built from the profile folder
 * when the profile is created.
 */
using TorroVia.Core.Interfaces;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models
{
    public class ChromiumProfile : IProfile, IExtensionInfoProvider
    {
        private readonly IExtensionInfoProvider _extensionInfoProvider;

        public string Name { get; set; }
        public string FullPath { get; set; }
        public bool IsDefault { get; set; }
        public bool IsRelative { get; set; }
        public ICookieInformationProvider CookieProvider { get; }

        public ChromiumProfile(string name, string fullPath, bool isDefault, ICytaLin log)
        {
            Name = name;
            FullPath = fullPath;
            IsDefault = isDefault;
            IsRelative = false;

            // Both providers take fullPath now, so assigning FullPath later does not change which
            // folder they read.
            CookieProvider = new ChromiumProfileCookieProvider(fullPath, log);
            _extensionInfoProvider = new ChromiumProfileExtensionInfoProvider(fullPath, log);
        }

        bool IExtensionInfoProvider.IsExtensionInstalled(string extensionId)
        {
            return _extensionInfoProvider.IsExtensionInstalled(extensionId);
        }

        bool IExtensionInfoProvider.IsExtensionActive(string extensionId)
        {
            return _extensionInfoProvider.IsExtensionActive(extensionId);
        }
    }
}
