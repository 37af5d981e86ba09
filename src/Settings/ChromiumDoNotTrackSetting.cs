/*
 * Binds the DoNotTrack setting type to the preference key enable_do_not_track, passing false as
 * the last base argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models.Settings
{
    public class ChromiumDoNotTrackSetting : BoolSettingBase
    {
        public ChromiumDoNotTrackSetting(ChromiumBrowserBase browser, ICytaLin log, ISetting parentSetting) 
            : base(browser, parentSetting, log, SettingType.DoNotTrack, "enable_do_not_track", false)
        {}
    }
}
