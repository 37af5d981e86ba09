using TorroVia.Chromium.Models.Cleaning;
using TorroVia.Chromium.Models.Settings;
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Service;
using CytaLin.Commons.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace TorroVia.Chromium.Models
{
	/// <summary>
	/// Google Chrome. The base constructor calls the overrides, so they read no field of this
	/// class.
	/// </summary>
	public class ChromeBrowser : ChromiumBrowserBase
	{
		/// <summary>
		/// The same per-user key that the tests create under CurrentUser.
		/// </summary>
		private const string _uninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Google Chrome";

		public ChromeBrowser(ICytaLin log,
			RecommendationService recommendationService,
			IAppSettings appSettings = null)
			: base(log, recommendationService, appSettings)
		{
		}

		public override string BrowserDownloadUrl => "https://www.google.com/chrome/";

		public override BrowserType GetBrowserType() => BrowserType.Chrome;

		protected override string GetProcessName() => "chrome";

		protected override string GetUserDataPathPart() => @"Google\Chrome\User Data";

		protected override IEnumerable<string> GetRegistryUninstallPathSuffixes() => new[] { "Google Chrome" };

		/// <summary>
		/// The InstallLocation of the uninstall key, looked up in the same hives and views as the
		/// version; empty when there is none.
		/// </summary>
		protected override string GetBrowserInstallPath()
		{
			// The per-user install wins over the machine-wide one; within a hive, the 32-bit view
			// is tried before the 64-bit one.
			foreach (var hive in new[] { RegistryHive.CurrentUser, RegistryHive.LocalMachine })
			{
				foreach (var openKey in new Func<string, RegistryHive, RegistryKey>[] { RegistryViewHelper.Get32BitRegistryKey, RegistryViewHelper.Get64BitRegistryKey })
				{
					// A missing key comes back null, so key?. skips it; each opened key is
					// disposed before the next try.
					using (var key = openKey(_uninstallKey, hive))
					{
						var installLocation = key?.GetValue("InstallLocation");
						// An empty InstallLocation string is not null, so it still ends the
						// search.
						if (installLocation != null)
							return RemoveInstallPathSuffix(installLocation);
					}
				}
			}
			return string.Empty;
		}

		protected override void InitBackupStrategies()
		{
			// Empty, not null, so callers can iterate it without a check.
			_backupStrategies = new List<IBackupStrategy>();
		}

		protected override void InitCleaningStrategies()
		{
			// This order is the order the example runs and reports them in.
			_cleaningStrategies = new List<ICleaningStrategy>
			{
				new ChromiumCacheCleaningStrategy(this, _log),
				new ChromiumCookieCleaningStrategy(this, _log, _appSettings),
				new ChromiumDomCookieCleaningStrategy(this, _log),
				new ChromiumDownloadListCleaningStrategy(this, _log),
				new ChromiumSiteDataCleaningStrategy(this, _log),
			};
		}

		public override IEnumerable<ISetting> GetAllSettings()
		{
			// Built anew on each call, each with no parent setting.
			return new List<ISetting>
			{
				new ChromiumAutoFillAddressesSetting(this, _log, null),
				new ChromiumAutoFillPaymentInfoSetting(this, _log, null),
				new ChromiumDoNotTrackSetting(this, _log, null),
				new ChromiumPaymentInfoCheckSetting(this, _log, null),
				new ChromiumSavePasswordsSetting(this, _log, null),
				new ChromiumSpellingCheckSetting(this, _log, null),
			};
		}
	}
}
