using System;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Finds JDKs as they are installed on Windows: java.exe under bin, one folder per JDK under
    /// the vendors' folders in Program Files.
    /// </summary>
    [Service]
    public class JdkLocationProvider : IJdkLocationProvider
    {
        private static readonly string[] vendorFolders = { "Eclipse Adoptium", "AdoptOpenJDK", "Java", "Zulu", "Microsoft", "Amazon Corretto" };

        public string GetJavaExePath(string javaHomeDir)
        {
            return Path.Combine(javaHomeDir, "bin", "java.exe");
        }

        /// <summary>
        /// java.exe carries the JDK's version in its version resource.
        /// </summary>
        public string GetJavaVersionedFilePath(string javaHomeDir)
        {
            return GetJavaExePath(javaHomeDir);
        }

        /// <summary>
        /// The newest folder named jdk-VERSION... or jdkVERSION... under a vendor folder that holds java.exe.
        /// </summary>
        public string FindDefaultJdkLocation(int javaVersion)
        {
            var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (string.IsNullOrEmpty(programFiles))
            {
                return null;
            }

            return vendorFolders
                .Select(vendor => Path.Combine(programFiles, vendor))
                .Where(Directory.Exists)
                .SelectMany(Directory.GetDirectories)
                .Where(directory => IsJdkOfVersion(Path.GetFileName(directory), javaVersion) && File.Exists(GetJavaExePath(directory)))
                .OrderByDescending(directory => directory, StringComparer.OrdinalIgnoreCase)
                .FirstOrDefault();
        }

        private static bool IsJdkOfVersion(string folderName, int javaVersion)
        {
            var name = folderName.ToLowerInvariant();
            foreach (var prefix in new[] { $"jdk-{javaVersion}", $"jdk{javaVersion}", $"zulu-{javaVersion}", $"zulu{javaVersion}" })
            {
                if (name.StartsWith(prefix) && (name.Length == prefix.Length || !char.IsDigit(name[prefix.Length])))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
