/*
 * Binds the SavedPasswords setting type to the preference key credentials_enable_service, passing
 * true as the last base argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models.Settings
{
    public class ChromiumSavePasswordsSetting : BoolSettingBase
    {
        public ChromiumSavePasswordsSetting(ChromiumBrowserBase browser, ICytaLin log, ISetting parentSetting)
            : base(browser, parentSetting, log, SettingType.SavedPasswords, "credentials_enable_service", true)
        {
        }
    }
}
