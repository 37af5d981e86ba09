/*
 * Binds the AutoFillPaymentInfo setting type to the preference key autofill.credit_card_enabled,
 * passing true as the last base argument.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;


namespace TorroVia.Chromium.Models.Settings
{
    public class ChromiumAutoFillPaymentInfoSetting : BoolSettingBase
    {
        public ChromiumAutoFillPaymentInfoSetting(ChromiumBrowserBase browser, ICytaLin log, ISetting parentSetting) 
            : base(browser, parentSetting, log, SettingType.AutoFillPaymentInfo, "autofill.credit_card_enabled", true)
        {
        }
    }
}
