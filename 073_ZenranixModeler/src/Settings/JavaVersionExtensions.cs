using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// Java versions by their major version number (Java17 is 17), written from the callers:
    /// every version of <see cref="JavaVersion"/> is a supported one.
    /// </summary>
    public static class JavaVersionExtensions
    {
        public static IEnumerable<JavaVersion> SupportedJavaVersions =>
            Enum.GetValues(typeof(JavaVersion)).Cast<JavaVersion>();

        public static int Number(this JavaVersion javaVersion) =>
            int.Parse(javaVersion.ToString().Substring("Java".Length));

        public static bool IsSupported(this int majorVersion) =>
            SupportedJavaVersions.Any(javaVersion => javaVersion.Number() == majorVersion);

        public static JavaVersion VersionWithMajor(this int majorVersion) =>
            SupportedJavaVersions.Single(javaVersion => javaVersion.Number() == majorVersion);
    }
}
