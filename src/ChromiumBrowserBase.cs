/*
 * Provides the shared base for Chromium-family browsers. Subclasses supply the install path, the
 * user data folder name, the registry uninstall key suffixes and the process name. This base
 * derives the executable path, version, profiles and setting files from them. The constructor
 * fills fields in a fixed order, builds the cookie and extension providers around this object, and
 * then asks the subclass to fill its backup and cleaning strategy lists. Profiles are listed from
 * the Local State JSON in the user data folder, and each profile's Preferences file holds its
 * settings. The version comes from the executable's file version, with registry uninstall entries
 * as the fallback.
 */
using TorroVia.Chromium.Interfaces;
using TorroVia.Chromium.Models.Settings;
using TorroVia.Core.Enums;
using TorroVia.Core.Helper;
using TorroVia.Core.Interfaces;
using TorroVia.Core.Models;
using TorroVia.Core.Models.Cookies;
using TorroVia.Core.Models.Extensions;
using TorroVia.Core.ProcessManager;
using TorroVia.Core.Service;
using CytaLin.Commons.Interfaces;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using ZetaLongPaths;


namespace TorroVia.Chromium.Models
{
	/// <summary>
	/// Besides the browser contract, this class exposes the Local State file and per-browser
	/// extension checks; the extension checks are forwarded to a helper built with this instance.
	/// </summary>
	public abstract class ChromiumBrowserBase : IBrowser, ILocalStateProvider, IBrowserExtensionInfoProvider
	{
		/// <summary>
		/// Name of the per-profile JSON settings file. A profile folder only counts as valid when
		/// this file exists in it.
		/// </summary>
		protected const string _preferenceFileName = "Preferences";
		protected readonly string _version;
		protected readonly string _processName;
		protected readonly string _userDataPathPart;
		protected readonly string _executablePath;
		protected readonly ICytaLin _log;
		protected readonly BrowserType _browserType;
		protected readonly RecommendationService _recommendationService;
		protected readonly IAppSettings _appSettings;
		protected readonly IBrowserExtensionInfoProvider _extensionInfoProvider;
		
		protected abstract void InitBackupStrategies();
		protected abstract void InitCleaningStrategies();


		/// <summary>
		/// Browser-wide JSON file in the user data folder. It lists the profiles under
		/// profile.info_cache and the last used one under profile.last_used.
		/// </summary>
		private static readonly string _localStateFileName = "Local State";
		protected List<IBackupStrategy> _backupStrategies;
		protected List<ICleaningStrategy> _cleaningStrategies;

		protected abstract string GetBrowserInstallPath();
		protected abstract string GetUserDataPathPart();
		protected abstract IEnumerable<string> GetRegistryUninstallPathSuffixes();
		protected abstract string GetProcessName();

		/// <summary>
		/// Installer download URL, so users can install a regular browser.
		/// </summary>
		public abstract string BrowserDownloadUrl { get; }

		public abstract BrowserType GetBrowserType();
		public abstract IEnumerable<ISetting> GetAllSettings();

		/// <summary>
		/// Serializes GetProfiles calls on one instance, so only one of them reads and parses Local
		/// State at a time.
		/// </summary>
		private readonly object _lockLocalStateFile = new object();

		/// <summary>
		/// appSettings may be null; it is stored as given.
		/// </summary>
		protected ChromiumBrowserBase(ICytaLin log,
			RecommendationService recommendationService,
			IAppSettings appSettings = null)
		{
			_log = log;
			_recommendationService = recommendationService;
			_appSettings = appSettings;

			// The abstract getters run here, before any derived constructor body, so subclass
			// overrides should return values that do not depend on their own constructor having
			// run.
			_browserType = GetBrowserType();
			_processName = GetProcessName();
			// For example, install path c:\x\b and process name proc give
			// c:\x\b\Application\proc.exe.
			_executablePath = ZlpPathHelper.Combine(GetBrowserInstallPath(), "Application", _processName + ".exe");
			// Must run after _executablePath is set, because GetChromiumVersion reads it. The
			// version is read once here, and GetVersion returns this stored value.
			_version = GetChromiumVersion();
			_userDataPathPart = GetUserDataPathPart();

			CookieProvider = new BrowserCookieProvider(this, _log);
			_extensionInfoProvider = new BrowserExtensionInfoProvider(this);

			// Runs last, so strategies created here can already use the paths, the version and
			// CookieProvider.
			InitBackupStrategies();
			InitCleaningStrategies();
		}

		/// <summary>
		/// Normalizes a registry install location. For example, "C:\P\B\Application\ " is
		/// lower-cased and trimmed to "c:\p\b\application\", matches the second suffix and becomes
		/// "c:\p\b". The final check then removes any one remaining trailing backslash.
		/// </summary>
		protected static string RemoveInstallPathSuffix(object installLocationObject)
		{
			var installLocation = installLocationObject.ToString();
			installLocation = installLocation.ToLower().Trim();

			if (installLocation.EndsWith("\\application"))
			{
				installLocation = installLocation.Substring(0, installLocation.Length - "\\application".Length);
			}
			else if (installLocation.EndsWith("\\application\\"))
			{
				installLocation = installLocation.Substring(0, installLocation.Length - "\\application\\".Length);
			}

			if (installLocation.EndsWith("\\"))
			{
				installLocation = installLocation.Substring(0, installLocation.Length - 1);
			}

			return installLocation;
		}

		/// <summary>
		/// Returns null at once when the executable is missing. Any other failure, or an unusable
		/// file version, falls back to the registry.
		/// </summary>
		protected string GetChromiumVersion()
		{
			try
			{
				var version = FileVersionInfo.GetVersionInfo(_executablePath)?.FileVersion;
				if (!String.IsNullOrWhiteSpace(version) 
					&& !version.Equals("0.0.0.0")
					&& !version.Equals("1.0.0.0"))
				{
					return version;
				}
			}
			catch (FileNotFoundException)
			{
				//silently return, installed version cannot be found
				_log?.Debug($"Could not get version from non-existing {_executablePath}. Assuming not installed.");
				return null;
			}
			catch (Exception e)
			{
				_log?.Error($"Unexpected error getting version info from {_executablePath}", e);
			}

			// Reached when the version was blank or rejected, or when a non-file-not-found
			// exception was logged above.
			_log?.Debug($"Failed to get valid version number from {_executablePath}. Falling back to registry search.");

			return GetChromiumVersionFromRegistry();
		}

		/// <summary>
		/// Returns the first non-blank DisplayVersion found, or null if no key has one.
		/// </summary>
		protected string GetChromiumVersionFromRegistry()
		{
			var registryUninstallSuffixes = GetRegistryUninstallPathSuffixes();

			string browserVersion = null;
			var browserKeys = new List<RegistryKey>();
			foreach (var path in registryUninstallSuffixes)
			{
				// Each suffix adds four candidates in this order: current user 32-bit, current
				// user 64-bit, local machine 32-bit, local machine 64-bit. Earlier suffixes and
				// views win.
				browserKeys.Add(RegistryViewHelper.Get32BitRegistryKey($"Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{path}", RegistryHive.CurrentUser));
				browserKeys.Add(RegistryViewHelper.Get64BitRegistryKey($"Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{path}", RegistryHive.CurrentUser));
				browserKeys.Add(RegistryViewHelper.Get32BitRegistryKey($"Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{path}", RegistryHive.LocalMachine));
				browserKeys.Add(RegistryViewHelper.Get64BitRegistryKey($"Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{path}", RegistryHive.LocalMachine));
			}

			// Null keys, which are views where the path does not exist, are skipped. An exception
			// on one key is logged and the next key is tried.
			foreach (var key in browserKeys.Where(x => x != null))
			{
				try
				{
					// The loop breaks on the first non-blank value, so browserVersion passed in
					// here is always null or blank.
					browserVersion = CheckForVersion(browserVersion, key);
					if (!String.IsNullOrWhiteSpace(browserVersion))
					{
						break;
					}
				}
				catch (Exception e)
				{
					_log?.Debug($"Suppressed exception determining {_browserType} version.", e);
				}
			}
			// Disposes every opened key after the search, including keys never read because of the
			// early break.
			browserKeys.ForEach(x => x?.Dispose());

			return browserVersion;
		}

		/// <summary>
		/// The profile folder is the user data path plus the JSON property name. The profile counts
		/// as default when that name equals the last used profile.
		/// </summary>
		private ChromiumProfile GetChromiumProfileFromJson(JProperty profileJson, string lastUsedProfile, ICytaLin log)
		{
			return new ChromiumProfile(profileJson.Name,
				ZlpPathHelper.Combine(GetBrowserUserDataPath(), profileJson.Name),
				lastUsedProfile.Equals(profileJson.Name),
				log);
		}

		/// <summary>
		/// A profile counts only if its folder exists and contains a Preferences file.
		/// </summary>
		private bool IsValidProfile(string profilePath)
		{
			if (!ZlpIOHelper.DirectoryExists(profilePath))
				return false;
			if (!ZlpIOHelper.FileExists(ZlpPathHelper.Combine(profilePath, _preferenceFileName)))
				return false;
			return true;
		}

		/// <summary>
		/// Returns null when the Preferences file could not be loaded, so callers can skip it.
		/// </summary>
		private SettingFile GetProfileSettingFile(IProfile browserProfile)
		{
			var file = new ChromiumSettingFile(ZlpPathHelper.Combine(browserProfile.FullPath, _preferenceFileName), _log);
			if (!file.ContentLoaded)
				return null;
			return file;
		}

		/// <summary>
		/// Returns the incoming browserVersion unchanged when the key is null or has no
		/// DisplayVersion value.
		/// </summary>
		private static string CheckForVersion(string browserVersion, RegistryKey key)
		{
			if (key != null)
			{
				var version = key.GetValue("DisplayVersion");
				if (version != null)
				{
					browserVersion = version.ToString();
				}
			}

			return browserVersion;
		}

		/// <summary>
		/// Joins the local app data path of the logged-in user with the subclass's user data folder
		/// part.
		/// </summary>
		public string GetBrowserUserDataPath()
		{
			return ZlpPathHelper.Combine(EnvironmentHelper.LoggedInLocalAppDataPath, _userDataPathPart);
		}

		public ICookieInformationProvider CookieProvider { get; }

		public string GetVersion()
		{
			return _version;
		}

		public bool IsActive()
		{
			return ProcessChecker.IsActive(_processName);
		}

		/// <summary>
		/// Checks run in order: executable, install folder, user data folder, Local State file, at
		/// least one valid profile, then version. The first failure logs and returns false.
		/// Exceptions in the first five checks also yield false.
		/// </summary>
		public bool IsInstalled()
		{
			try
			{
				if (!File.Exists(_executablePath))
				{
					_log?.Info($"No {_browserType} installation found. Executable {_executablePath} does not exist.");
					return false;
				}

				var installDir = GetBrowserInstallPath();
				if (String.IsNullOrWhiteSpace(installDir) || !ZlpIOHelper.DirectoryExists(installDir))
				{
					_log?.Info($"No {_browserType} installation found: No installation dir found [{installDir}]");
					return false;
				}

				var userDataDir = GetBrowserUserDataPath();
				if (!ZlpIOHelper.DirectoryExists(userDataDir))
				{
					_log?.Info($"No {_browserType} installation found: No User Data dir found [{userDataDir}]");
					return false;
				}

				if (!ZlpIOHelper.FileExists(ZlpPathHelper.Combine(userDataDir, _localStateFileName)))
				{
					_log?.Info($"No {_browserType} installation found: No Local State file found in {userDataDir}");
					return false;
				}
				

				// This parses Local State again through GetProfiles, so an unreadable or empty
				// profile list counts as not installed.
				if (!GetProfiles().Any())
				{
					_log?.Info($"No {_browserType} installation found: No profiles found");
					return false;
				}
			}
			catch (Exception e)
			{
				//suppress exception for now, return false
				_log?.Debug($"Suppressed exception while checking browser installation state. Returning `false`...", e);
				return false;
			}

			// Re-reads the version instead of using the stored _version, so a version appearing
			// after construction is seen here.
			var chromiumVersion = GetChromiumVersion();
			if (String.IsNullOrEmpty(chromiumVersion))
			{
				_log?.Info($"No {_browserType} installation found: No version found");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns an empty list when Local State is missing or empty. If the profile JSON fails to
		/// parse, the error is logged and the profiles gathered so far are returned. A failing
		/// single profile is logged and skipped.
		/// </summary>
		public IEnumerable<IProfile> GetProfiles()
		{
			var profiles = new List<IProfile>();
			lock (_lockLocalStateFile)
			{
				var localStateFile = GetLocalStateFile();
				if (localStateFile != null && !String.IsNullOrEmpty(localStateFile.Content))
				{
					try
					{
						// A missing last_used becomes an empty string, so no profile is marked
						// default, and the Equals call in GetChromiumProfileFromJson still has a
						// non-null receiver.
						var lastUsedProfile = JsonHelper.GetStringValuefromJson(localStateFile.Content, "profile.last_used") ?? "";
						var profilesJson = JsonHelper.GetStringValuefromJson(localStateFile.Content, "profile.info_cache");
						// Each property name under info_cache is a profile folder name.
						var profileNames = JObject.Parse(profilesJson).Children<JProperty>();
						foreach (var profileName in profileNames)
						{
							try
							{
								var profile = GetChromiumProfileFromJson(profileName, lastUsedProfile, _log);
								if (IsValidProfile(profile.FullPath))
								{
									profiles.Add(profile);
								}
							}
							catch (Exception e)
							{
								_log?.Debug($"Suppressed exception reading profile '{profileName.Name}'.", e);
							}
						}
					}
					catch (Exception e)
					{
						_log?.Error($"Error while reading local state file for {_browserType}", e);
					}
				}
				return profiles;
			}
		}

		/// <summary>
		/// Profile Preferences files come first and the Local State file last. Local State is added
		/// even when it did not load, unlike profile files.
		/// </summary>
		public IEnumerable<ISettingFile> GetAllSettingFiles()
		{
			var result = new List<ISettingFile>();
			result.AddRange(GetAllProfileSettingFiles());
			result.Add(GetLocalStateFile());
			return result;
		}

		public IEnumerable<ISettingFile> GetAllProfileSettingFiles()
		{
			var result = new List<SettingFile>();
			foreach (var profile in GetProfiles())
			{
				var settingFile = GetProfileSettingFile(profile);
				if (settingFile != null)
					result.Add(settingFile);
			}
			return result;
		}

		/// <summary>
		/// Does nothing except log when the executable is missing. Start errors are logged, not
		/// thrown.
		/// </summary>
		public void LaunchBrowser(string args = null)
		{
			if (!File.Exists(_executablePath))
			{
				_log?.Error($"{_browserType} executable not found ({_executablePath})");
				return;
			}

			try
			{
				var startInfo = new ProcessStartInfo
				{
					FileName = _executablePath,
					Arguments = args,
					UseShellExecute = false
				};
				var process = new Process
				{
					StartInfo = startInfo,
					EnableRaisingEvents = true
				};
				process.Start();
				// Disposing the Process object only releases this handle; the started browser
				// keeps running.
				process.Dispose();
			}
			catch (Exception e)
			{
				_log?.Error($"Error while starting {_browserType} process ({_executablePath} {args})", e);
			}
		}

		public void CloseBrowser()
		{
			ProcessChecker.ExitAndKillProcess(GetProcessName(), _log);
		}

		public RecommendationService GetRecommendationService() => _recommendationService;
		public List<IBackupStrategy> GetBackupStrategies() => _backupStrategies;
		public List<ICleaningStrategy> GetCleaningStrategies() => _cleaningStrategies;

		/// <summary>
		/// Builds a new setting file object on every call rather than reusing one.
		/// </summary>
		public ISettingFile GetLocalStateFile()
		{
			var fullPath = ZlpPathHelper.Combine(GetBrowserUserDataPath(), _localStateFileName);
			return new ChromiumSettingFile(fullPath, _log);
		}

		/// <summary>
		/// Explicit implementation, so these calls work only through the interface type.
		/// </summary>
		bool IBrowserExtensionInfoProvider.IsExtensionInstalled(string extensionId, bool checkForAllProfiles)
		{
			return _extensionInfoProvider.IsExtensionInstalled(extensionId, checkForAllProfiles);
		}

		bool IBrowserExtensionInfoProvider.IsExtensionActive(string extensionId, bool checkForAllProfiles)
		{
			return _extensionInfoProvider.IsExtensionActive(extensionId, checkForAllProfiles);
		}
	}
}
