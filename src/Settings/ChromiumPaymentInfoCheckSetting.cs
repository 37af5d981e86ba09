/*
 * Binds SavedPaymentInfoCheck to payments.can_make_payment_enabled with true as the last argument.
 * It accepts any IBrowser rather than only ChromiumBrowserBase.
 */
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using CytaLin.Commons.Interfaces;

namespace TorroVia.Chromium.Models.Settings
{
	public class ChromiumPaymentInfoCheckSetting : BoolSettingBase
	{
		public ChromiumPaymentInfoCheckSetting(IBrowser browser, ICytaLin log, ISetting parentSetting) 
			: base(browser, parentSetting, log, SettingType.SavedPaymentInfoCheck, "payments.can_make_payment_enabled", true)
		{
		}
	}
}
