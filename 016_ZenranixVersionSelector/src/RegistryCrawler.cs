/*
 * Finds installed modelers by scanning the machine-wide uninstall registry keys in both the native
 * and the Wow6432Node view. Each subkey whose display name carries the product prefix yields a
 * version and an install folder. Subkeys ending in _is1 also need an uninstall string and become
 * InnoInstalledModeler; all others become MsiInstalledModeler, keyed by the subkey name. Results
 * are produced lazily, so the registry is read while the caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class RegistryCrawler : IRegistryCrawler
	{
		private readonly IFileSystem fileSystem;

		private const string ZENRANIX_PREFIX = "Zenranix ";
		private const string DISPLAY_NAME_KEY = "DisplayName";
		private const string DISPLAY_VERSION_KEY = "DisplayVersion";
		private const string INSTALL_LOCATION_KEY = "InstallLocation";
		private const string UNINSTALL_STRING_KEY = "UninstallString";


		public RegistryCrawler(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem;
		}

		public IEnumerable<IModelerInfo> GetInstalledModelers()
		{
			return GetInstalledModelers("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall").Concat(GetInstalledModelers("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall"));
		}

		private IEnumerable<IModelerInfo> GetInstalledModelers(string uninstallKeyName)
		{
			// A missing uninstall key ends this view quietly. The key stays open until enumeration
			// completes or the enumerator is disposed.
			using (var uninstallKey = Registry.LocalMachine.OpenSubKey(uninstallKeyName))
			{
				if (uninstallKey == null)
					yield break;
				foreach (var subKeyName in uninstallKey.GetSubKeyNames())
				{
					using (var appKey = uninstallKey.OpenSubKey(subKeyName))
					{
						if (appKey == null)
							continue;
						var modelerVersion = GetModelerVersion(appKey);
						// Entries that are not modelers, or that lack a usable version or install
						// folder, are skipped without error.
						if (string.IsNullOrEmpty(modelerVersion))
							continue;
						var installLocation = GetStringValue(appKey, INSTALL_LOCATION_KEY);
						if (string.IsNullOrEmpty(installLocation))
							continue;
						if (!subKeyName.EndsWith("_is1"))
						{
							yield return new MsiInstalledModeler(fileSystem, modelerVersion, installLocation, subKeyName);
							continue;
						}
						var uninstallString = GetStringValue(appKey, UNINSTALL_STRING_KEY);
						if (string.IsNullOrEmpty(uninstallString))
							continue;
						yield return new InnoInstalledModeler(fileSystem, modelerVersion, installLocation, uninstallString);
					}
				}
			}
		}

		private static string GetModelerVersion(RegistryKey appKey)
		{
			var displayName = GetStringValue(appKey, DISPLAY_NAME_KEY);
			if (!IsZenranixModeler(displayName))
				return null;
			// For example, "Zenranix 7.17.2" gives "7.17.2".
			var displayVersion = displayName.Substring(ZENRANIX_PREFIX.Length);
			if (IsDevelopmentVersion(displayVersion))
				return displayVersion;
			var numericVersion = GetNumericVersion(displayVersion);
			if (numericVersion.Major < 7 || numericVersion.Major == 7 && numericVersion.Minor < 18)
				return displayVersion;
			displayVersion = GetStringValue(appKey, DISPLAY_VERSION_KEY);
			return displayVersion;
		}

		private static bool IsDevelopmentVersion(string versionString)
		{
			// Fewer than three leading numeric parts, or a -DEV suffix, mark a development build.
			// For example, "8.1" gives [8, 1] and qualifies, as does "9.0.0-DEV".
			return GetParts(versionString).Count <= 2 || versionString.EndsWith("-DEV");
		}

		private static System.Version GetNumericVersion(string versionString)
		{
			var parts = GetParts(versionString);
			using (var enumerator = parts.GetEnumerator())
			{
				var major = enumerator.MoveNext() ? enumerator.Current : 0;
				var minor = enumerator.MoveNext() ? enumerator.Current : 0;
				var build = enumerator.MoveNext() ? enumerator.Current : 0;
				var build2 = enumerator.MoveNext() ? enumerator.Current : 0;
				return new System.Version(major, minor, build, build2);
			}
		}

		private static List<int> GetParts(string versionString)
		{
			// Parsing stops at the first part that is not an integer. For example, "7.18.0-beta.3"
			// splits into 7, 18, 0, beta and 3, and yields [7, 18, 0].
			var tmpParts = versionString.Split('.', '-');
			var parts = new List<int>();
			foreach (var tmpPart in tmpParts)
			{
				int part;
				if (!int.TryParse(tmpPart, out part))
					break;
				parts.Add(part);
			}
			return parts;
		}

		private static string GetStringValue(RegistryKey appKey, string keyName)
		{
			if (appKey.GetValueNames().Contains(keyName))
			{
				var valueKind = appKey.GetValueKind(keyName);
				if (valueKind == RegistryValueKind.String || valueKind == RegistryValueKind.ExpandString)
				{
					return (string) appKey.GetValue(keyName);
				}
			}
			return null;
		}

		private static bool IsZenranixModeler(string displayName)
		{
			return !string.IsNullOrEmpty(displayName) && displayName.StartsWith(ZENRANIX_PREFIX) && !displayName.Contains("Version Selector");
		}
	}
}
