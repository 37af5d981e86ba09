/*
 * Binds the SpellingCheck setting type to the preference key spellcheck.use_spelling_service,
 * passing false as the last base argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models.Settings
{
    public class ChromiumSpellingCheckSetting : BoolSettingBase
    {
        public ChromiumSpellingCheckSetting(ChromiumBrowserBase browser, ICytaLin log, ISetting parentSetting) 
            : base(browser, parentSetting, log, SettingType.SpellingCheck, "spellcheck.use_spelling_service", false)
        {
        }
    }
}
