using System;
using System.Linq;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Extensions
{
	/// <summary>
	/// Asks the default profile, or every profile when checkForAllProfiles; true when one says yes.
	/// </summary>
	public class BrowserExtensionInfoProvider : IBrowserExtensionInfoProvider
	{
		private readonly IBrowser _browser;

		public BrowserExtensionInfoProvider(IBrowser browser)
		{
			_browser = browser;
		}

		public bool IsExtensionInstalled(string extensionId, bool checkForAllProfiles)
		{
			return AnyProfile(checkForAllProfiles, provider => provider.IsExtensionInstalled(extensionId));
		}

		public bool IsExtensionActive(string extensionId, bool checkForAllProfiles)
		{
			return AnyProfile(checkForAllProfiles, provider => provider.IsExtensionActive(extensionId));
		}

		private bool AnyProfile(bool checkForAllProfiles, Func<IExtensionInfoProvider, bool> check)
		{
			return _browser.GetProfiles()
				.Where(profile => checkForAllProfiles || profile.IsDefault)
				.OfType<IExtensionInfoProvider>()
				.Any(check);
		}
	}
}
