using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using TorroVia.Chromium.Models;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Service;
using Xunit;

namespace Tests
{
	public class BrowserTests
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

		[Fact]
		public void TakesTheExecutablesFileVersionOverTheRegistryAndIsNotInstalledWithoutIt()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				// Copying a real assembly gives the executable a file version that differs from
				// RegistryVersion, so the two sources can be told apart.
				File.Copy(typeof(JObject).Assembly.Location, folder.Executable, true);
				var fileVersion = FileVersionInfo.GetVersionInfo(folder.Executable).FileVersion;

				Assert.Equal(fileVersion, folder.Browser().GetVersion());
				Assert.NotEqual(BrowserFolder.RegistryVersion, fileVersion);

				// Removing the executable alone is enough to make the browser count as not
				// installed.
				File.Delete(folder.Executable);
				Assert.False(folder.Browser().IsInstalled());
			}
		}

		[Fact]
		public void ReadsTheListedProfilesThatHaveTheirFolderAndPreferences()
		{
			using (var folder = new BrowserFolder("Profile 1", "Default", "Gone", "No Preferences"))
			{
				Directory.Delete(Path.Combine(folder.UserData, "Gone"), true);
				File.Delete(Path.Combine(folder.UserData, "No Preferences", "Preferences"));

				// Order follows the listing given to BrowserFolder, and the first listed profile,
				// not the one named Default, is the default. Gone and No Preferences are dropped.
				var profiles = folder.Browser().GetProfiles().Select(profile => $"{profile.Name}:{profile.IsDefault}");

				Assert.Equal(new[] { "Profile 1:True", "Default:False" }, profiles);

				// A Local State that lists no profiles yields none, even with the profile folders
				// still on disk.
				folder.Write("Local State", "{}");
				Assert.Empty(new ChromeBrowser(null, new RecommendationService()).GetProfiles());
			}
		}

		[Fact]
		public void GivesEachProfilesPreferencesAndTheLocalStateAsSettingFiles()
		{
			using (var folder = new BrowserFolder("Default", "Profile 1"))
			{
				folder.Write(@"Default/Preferences", "{'name':'Default'}");
				folder.Write(@"Profile 1/Preferences", "{'name':'Profile 1'}");

				// Local State is the fallback value, so the Local State file, which has no name
				// key, reads as it and comes last.
				var names = folder.Browser().GetAllSettingFiles().Select(file => file.ReadStringSetting("name", "Local State"));

				Assert.Equal(new[] { "Default", "Profile 1", "Local State" }, names);
			}
		}

		[Fact]
		public void LaunchesAndClosesTheBrowser()
		{
			using (var folder = new BrowserFolder("Default"))
			{
				// /bin/sleep takes the executable's place and the argument keeps it alive 30
				// seconds, so this test needs a system with /bin/sleep.
				File.Copy("/bin/sleep", folder.Executable, true);
				var browser = folder.Browser();

				browser.LaunchBrowser("30");
				Assert.True(WaitFor(browser.IsActive));
				browser.CloseBrowser();
				Assert.True(WaitFor(() => !browser.IsActive()));
			}
		}

		[Fact]
		public void ListsTheDistinctCookieHostsOfAllProfiles()
		{
			using (var folder = new BrowserFolder("Default", "Profile 1"))
			{
				folder.Sql(@"Default/Cookies", "CREATE TABLE cookies (host_key TEXT); INSERT INTO cookies VALUES ('a.com'), ('b.com'), ('b.com')");
				folder.Sql(@"Profile 1/Cookies", "CREATE TABLE cookies (host_key TEXT); INSERT INTO cookies VALUES ('b.com'), ('c.com')");

				// Sorted because only the set is asserted. b.com, duplicated within and across
				// profiles, appears once.
				var hosts = folder.Browser().CookieProvider.GetCookieHosts().OrderBy(host => host);

				Assert.Equal(new[] { "a.com", "b.com", "c.com" }, hosts);
			}
		}

		[Fact]
		public void ReportsAnExtensionInstalledByItsInstallTimeAndActiveUnlessItsStateIsZero()
		{
			using (var folder = new BrowserFolder("Default", "Profile 1"))
			{
				folder.Write(@"Default/Secure Preferences", "{'extensions':{'settings':{"
					+ "'on':{'install_time':'1','state':1},'off':{'install_time':'1','state':0},'no_state':{'install_time':'1'}}}}");
				folder.Write(@"Profile 1/Secure Preferences", "{'extensions':{'settings':{"
					+ "'off':{'install_time':'1','state':1},'other':{'install_time':'1','state':0}}}}");
				IBrowserExtensionInfoProvider browser = folder.Browser();

				// With false only Default counts. With true, any profile holding the extension
				// installed or active is enough. A missing state counts as active.
				Assert.True(browser.IsExtensionInstalled("off", false));
				Assert.False(browser.IsExtensionActive("off", false));
				Assert.True(browser.IsExtensionActive("on", false));
				Assert.True(browser.IsExtensionActive("no_state", false));
				Assert.False(browser.IsExtensionInstalled("other", false));
				Assert.True(browser.IsExtensionInstalled("other", true));
				Assert.True(browser.IsExtensionActive("off", true));
			}
		}

		[Fact]
		public void ReadsAndWritesEachSettingInEveryProfile()
		{
			using (var folder = new BrowserFolder("Default", "Profile 1"))
			{
				folder.Write(@"Default/Preferences", "{'autofill':{'kept':1}}");
				var settings = folder.Browser().GetAllSettings().ToList();

				Assert.Equal(new[] { true, true, false, true, true, false }, settings.Select(setting => setting.GetValue()));
				foreach (var setting in settings)
				{
					setting.SetValue(true);
					Assert.True(setting.GetValue());
					// False only when every profile holds false.
					setting.SetValue(false);
					Assert.False(setting.GetValue());
				}
				// Writing a setting keeps unrelated keys already in the same Preferences object.
				Assert.Contains("kept", File.ReadAllText(Path.Combine(folder.UserData, "Default", "Preferences")));
			}
		}

		/// <summary>
		/// Polls up to 50 times at 100 ms, about five seconds, then checks once more.
		/// </summary>
		private static bool WaitFor(System.Func<bool> condition)
		{
			for (var i = 0; i < 50 && !condition(); i++)
				Thread.Sleep(100);
			return condition();
		}
	}
}
