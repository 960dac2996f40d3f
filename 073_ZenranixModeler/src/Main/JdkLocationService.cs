/*
 * Finds JDK install folders for each supported Java version and works out a JDK's major version
 * number. FindDefaultJdkLocations asks the location provider for each supported version. Only when
 * the provider finds none does it look for an OpenJDK folder bundled next to the application.
 * GetJdkMajorVersionNumber reads JAVA_VERSION from the JDK's release file, falls back to a file
 * version, and parses the part before the first dot. DoesDirectoryContainRequiredJdk compares that
 * number with a required version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
	[Service]
	public class JdkLocationService : IJdkLocationService
	{
		/// <summary>
		/// Name of the file inside a JDK home folder that holds the JAVA_VERSION line.
		/// </summary>
		private const string releaseFilename = "release";

		private readonly IFileSystem fileSystem;
		private readonly IJdkLocationProvider jdkLocationProvider;
		private readonly IFileVersionProvider fileVersionProvider;
		/// <summary>
		/// Multiline lets ^ match at the start of any line; for the line JAVA_VERSION="17.0.2",
		/// group 1 captures 17.0.2.
		/// </summary>
		private readonly Regex javaVersionRegex = new Regex("^JAVA_VERSION=\"(.*)\"", RegexOptions.Multiline);

		public JdkLocationService(IFileSystem fileSystem, IJdkLocationProvider jdkLocationProvider, IFileVersionProvider fileVersionProvider)
		{
			this.fileSystem = fileSystem;
			this.jdkLocationProvider = jdkLocationProvider;
			this.fileVersionProvider = fileVersionProvider;
		}

		public Dictionary<JavaVersion, string> FindDefaultJdkLocations()
		{
			// Every supported version gets a key; a null from the provider becomes an empty
			// string, so callers see an entry for each version.
			var results = new Dictionary<JavaVersion, string>();
			foreach(var javaVersion in JavaVersionExtensions.SupportedJavaVersions)
			{
				results[javaVersion] = jdkLocationProvider.FindDefaultJdkLocation(javaVersion.Number()) ?? string.Empty;
			}

			// Also true when there are no supported versions, so the bundled JDK is probed in that
			// case too.
			if(results.All(location => location.Value == string.Empty))
			{
				var location = FindSelfContainedJdkLocation();
				var majorVersionResult = GetJdkMajorVersionNumber(location);
				// A missing folder, an unreadable version or an unsupported major leaves the
				// result with only empty strings.
				if (majorVersionResult.Successful && majorVersionResult.Value.IsSupported())
				{
					// Indexer assignment replaces any empty entry already stored under the same
					// key.
					results[majorVersionResult.Value.VersionWithMajor()] = location;
				}
			}

			return results;
		}

		/// <summary>
		/// Returns null for an empty base path or a missing Java folder, otherwise the first
		/// matching subfolder after OrderByDescendingAlphaNumeric sorting, or null when none match.
		/// </summary>
		private string FindJdkLocation(string basePath, string javaFolder, string jdkPattern)
		{
			if(string.IsNullOrEmpty(basePath)) { return null; }
			var javaPath = System.IO.Path.Combine(basePath, javaFolder);
			if(!fileSystem.DirectoryExists(javaPath)) { return null; }
			return fileSystem.GetDirectories(javaPath, jdkPattern)
				.OrderByDescendingAlphaNumeric(f => f)
				.FirstOrDefault();
		}

		/*
		 * Searches for a bundled OpenJDK folder based on the architecture of
		 * the machine this code is running on.
		 */
		private string FindSelfContainedJdkLocation()
		{
			// AppDomain.CurrentDomain.BaseDirectory is the ./Modeler/ directory, so we go up 2 levels to get there.
			var basePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

			// Any platform other than macOS is treated as Windows.
			var osPrefix = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "osx" : "win";
			// For example, macOS on Arm64 gives "osx-arm64"; architectures other than X64 and
			// Arm64 give an empty pattern.
			var osArchPostfix = RuntimeInformation.ProcessArchitecture switch {
				Architecture.X64 => $"{osPrefix}-x64",
				Architecture.Arm64 => $"{osPrefix}-arm64",
				_ => ""
			};
			var jdkPattern = $"{osArchPostfix}";
			return FindJdkLocation(basePath, "OpenJDK", jdkPattern);
		}

		/// <summary>
		/// Newer JDKs pass: a found major of 21 against a required 17 succeeds, while 11 fails with
		/// a message naming both numbers.
		/// </summary>
		public Result DoesDirectoryContainRequiredJdk(string javaHomeDir, JavaVersion javaVersion)
		{
			var versionResult = GetJdkMajorVersionNumber(javaHomeDir);
			if(versionResult.Failed)
			{
				// Keeps the lookup's failure message but drops the int type so it fits the plain
				// Result.
				return versionResult.WithoutValue();
			}
			else if(versionResult.Value >= javaVersion.Number())
			{
				return Result.Success();
			}

			return Result.Failure("Java Development Kit (JDK) version {0} does not match required Java version {1}.", versionResult.Value, javaVersion.Number());
		}

		/// <summary>
		/// Checks run in order: empty path, missing folder or java executable, no version string,
		/// then an unparsable first segment, each with its own failure message.
		/// </summary>
		public Result<int> GetJdkMajorVersionNumber(string javaHomeDir)
		{
			if(string.IsNullOrEmpty(javaHomeDir))
			{
				return Result.Failure<int>("Java Development Kit (JDK) is not set.");
			}

			var javaFilePath = jdkLocationProvider.GetJavaExePath(javaHomeDir);
			if(!fileSystem.DirectoryExists(javaHomeDir) || !fileSystem.FileExists(javaFilePath))
			{
				return Result.Failure<int>("Java Development Kit (JDK) was not found.");
			}

			var jdkVersion = GetJDKVersion(javaHomeDir);
			if(string.IsNullOrEmpty(jdkVersion))
			{
				return Result.Failure<int>("Java Development Kit (JDK) version was not determined.");
			}

			// Only the text before the first dot is parsed: "17.0.2" gives 17, while "1.8.0_292"
			// gives 1.
			var numericVersion = jdkVersion.Split('.').FirstOrDefault();
			if(!int.TryParse(numericVersion, out var version))
			{
				return Result.Failure<int>("Java Development Kit (JDK) version {0} is not a number.", numericVersion);
			}
			// The int becomes a successful Result through conversion to the return type.
			return version;
		}

		private string GetJDKVersion(string javaHomeDir)
		{
			// JDK version can be in 'release' file of JDK directory.
			// Version can be ready from 'JAVA_VERSION' variable in the release file. If variable is not available fallback to File version.
			// During JDK installation override of release file is not allowed, so we'll temporarily add path to whitelist.
			try
			{
				var releaseFileName = Path.Combine(javaHomeDir, releaseFilename);
				fileSystem.AddAllowedPath(releaseFileName);
				var releaseContent = fileSystem.ReadAllText(releaseFileName);
				fileSystem.RemoveAllowedPath(releaseFileName);

				var regexMatch = this.javaVersionRegex.Match(releaseContent);
				// Empty quotes in the release file fall through to the file-version lookup below.
				if (regexMatch.Success && regexMatch.Groups.Count == 2)
				{
					var version = regexMatch.Groups[1].Value;
					if (!string.IsNullOrEmpty(version))
					{
						return version;
					}
				}
			}
			catch (FileNotFoundException)
			{
			}
			catch (UnauthorizedAccessException)
			// Fall back on fileversioninfo
			{
			}

			// The provider picks which file's version info stands for the JDK version.
			var basePath = jdkLocationProvider.GetJavaVersionedFilePath(javaHomeDir);
			return fileVersionProvider.GetFileVersion(basePath);
		}

		/// <summary>
		/// One supported version gives "version N is required"; otherwise the versions are listed
		/// with commas, e.g. "17, 21".
		/// </summary>
		private static string SupportedJavaVersionErrorMessage()
		{
			var supportedMajors = JavaVersionExtensions.SupportedJavaVersions.Select(x => x.Number()).ToList();
			if(supportedMajors.Count != 1)
			{
				return "Java Development Kit (JDK) has to be one of the following versions: " + string.Join(", ", supportedMajors) + ".";
			}
			return $"Java Development Kit (JDK) version {supportedMajors.First()} is required.";
		}
	}
}
