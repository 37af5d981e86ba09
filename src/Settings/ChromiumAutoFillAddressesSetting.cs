/*
 * Binds the AutoFillAddresses setting type to the preference key autofill.profile_enabled, passing
 * true as the last base argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models.Settings
{
    public class ChromiumAutoFillAddressesSetting : BoolSettingBase
    {
        public ChromiumAutoFillAddressesSetting(ChromiumBrowserBase browser, ICytaLin log, ISetting parentSetting)
            : base(browser, parentSetting, log, SettingType.AutoFillAddresses, "autofill.profile_enabled", true)
        {
        }
    }
}
