using CytaLin.Commons;
using System;
using System.Linq;
using TorroVia.Chromium.Models;
using TorroVia.Core.Models;
using TorroVia.Core.Service;

namespace Example
{
	/// <summary>
	/// Prints what the library finds of the installed browser; with "clean" it then runs every
	/// cleaning strategy. The second argument is the comma-separated domains whose cookies stay.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			var appSettings = new AppSettings { ProtectedCookieDomains = args.Length > 1 ? args[1] : "" };
			var browser = new ChromeBrowser(new ConsoleLog(), new RecommendationService(), appSettings);

			Console.WriteLine($"IsInstalled: {browser.IsInstalled()}");
			Console.WriteLine($"Version: {browser.GetVersion()}");
			foreach (var profile in browser.GetProfiles())
				Console.WriteLine($"Profile: {profile.Name} (default: {profile.IsDefault})");
			foreach (var setting in browser.GetAllSettings())
				Console.WriteLine($"Setting: {setting.SettingType} = {setting.GetValue()}");
			Console.WriteLine($"Cookie hosts: {string.Join(", ", browser.CookieProvider.GetCookieHosts())}");

			if (args.FirstOrDefault() != "clean")
				return;
			foreach (var strategy in browser.GetCleaningStrategies())
				Console.WriteLine($"Clean {strategy.CleaningDataType}: {strategy.CleanUp()}");
		}
	}
}
