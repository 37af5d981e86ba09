using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class DetectionTests
	{
		[Fact]
		public void FindsTheInstalledBrowserWithItsRegistryVersionAndProfiles()
		{
			using (var folder = new BrowserFolder("Default", "Profile 1"))
			{
				var browser = folder.Browser();

				Assert.True(browser.IsInstalled());
				Assert.Equal(BrowserFolder.RegistryVersion, browser.GetVersion());
				Assert.Equal(new[] { "Default", "Profile 1" }, browser.GetProfiles().Select(profile => profile.Name));
			}
		}
	}
}
