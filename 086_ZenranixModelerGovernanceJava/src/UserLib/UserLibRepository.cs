using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Governance.Java.Jar;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Logging;
using Path = System.IO.Path;

namespace Zenranix.Modeler.Governance.Java.UserLib
{
    public class UserLibRepository
    {
        /// <summary>
        /// Marker file pattern "&lt;jar name&gt;.Required.by.&lt;other jar without .jar&gt;" gives
        /// a jar-on-jar dependency.
        /// </summary>
        private const string REQUIRED_BY = ".Required.by.";
        /// <summary>
        /// Marker file pattern "&lt;jar name&gt;.&lt;module&gt;.RequiredLib" gives a module-on-jar
        /// dependency.
        /// </summary>
        private const string REQUIRED_LIB = ".RequiredLib";
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IJarManifestFileReader manifestFileReader;
        private readonly string projectDir;

        /// <summary>
        /// Built anew on each access, so every call lists the folder again.
        /// </summary>
        private DirectoryInfo Path => new DirectoryInfo(System.IO.Path.Combine(projectDir, Locations.GetUserLibDirectory()));

        public UserLibRepository(IJarManifestFileReader manifestFileReader, string projectDir)
        {
            this.manifestFileReader = manifestFileReader;
            this.projectDir = projectDir;
        }

        private List<JarFile>? jars;

        /// <summary>
        /// Jars are read once per repository and cached; later files added to the folder are not
        /// seen by this instance.
        /// </summary>
        public IEnumerable<JarFile> GetJars()
        {
            if (jars is not null)
            {
                return jars;
            }

            jars = Path.GetFiles("*.jar")
                .Select(jarFileInfo => new JarFile(manifestFileReader, jarFileInfo))
                .ToList();

            return jars;
        }

        /// <summary>
        /// Lazy iterator: nothing is read until enumerated, and module versions are only filled in
        /// after the last item has been yielded, so callers must enumerate fully before reading
        /// ModuleVersion.
        /// </summary>
        public IEnumerable<UserLibDependency> GetDependencies()
        {
            var jarFiles = GetJars().ToList();

            var unmatched = new List<FileInfo>();
            var moduleDependencies = new List<ModuleDependency>();

            // find files that are not a jar
            foreach (var file in Path.GetFiles().Where(f => f.Extension.ToLowerInvariant() != ".jar"))
            {
                // find the jar for which the file is a manifest file
                var matchingJar = jarFiles.FirstOrDefault(j => file.Name.StartsWith(j.Name, StringComparison.Ordinal));

                // The first jar whose name is a prefix wins, so with "a.jar" and "a.jar.x.jar"
                // present the order of the jar list decides the match.
                if (matchingJar == null)
                {
                    // can the file be matched with any jar?
                    unmatched.Add(file);
                    continue;
                }

                // is this a jar on jar dependency?
                var matchValue = matchingJar.Name + REQUIRED_BY;
                // Checked before RequiredLib so a file matching both patterns counts as
                // jar-on-jar.
                if (file.Name.StartsWith(matchValue, StringComparison.Ordinal))
                {
                    yield return HandleJarOnJarDependency(file, matchValue, jarFiles, matchingJar);
                    continue;
                }

                // Does the file contain a "RequiredLib" at the end to mark it as a module on jar dependency?
                if (file.Name.EndsWith(REQUIRED_LIB))
                {
                    // but check if the filename is not too short for a valid dependency
                    if (file.Name.Length <= matchingJar.Name.Length + REQUIRED_LIB.Length + 1)
                    {
                        // Needs at least one character of module name between "<jar>." and
                        // ".RequiredLib"; e.g. "a.jar.RequiredLib" is rejected.
                        logger.Warn($"Userlib contains a required lib but the module reference appears" +
                                    $" to be missing '{file.Name}'");
                        continue;
                    }

                    yield return HandleModuleOnJarDependency(file, matchingJar, moduleDependencies);
                    continue;
                }

                // Neither marker pattern matched; the file may still be a module version marker.
                unmatched.Add(file);
            }

            // scan files in the userlib that did not match with either
            // a *.jar* file or one of the manifest files to determine if it is
            // the module with a version specification

            ScanForModuleVersionSpecificationFiles(unmatched, moduleDependencies);
        }

        private static UserLibDependency HandleModuleOnJarDependency(
            FileSystemInfo file, JarFile matchingJar,
            ICollection<ModuleDependency> moduleDependencies)
        {
            // Cuts "<jar>." off the front and ".RequiredLib" off the end, e.g.
            // "a.jar.Orders.RequiredLib" gives "Orders".
            var module = new ModuleDependency(
                file.Name.Substring(matchingJar.Name.Length + 1, file.Name.Length - REQUIRED_LIB.Length -
                                                                 (matchingJar.Name.Length + 1)),
                matchingJar);

            moduleDependencies.Add(module);

            return module;
        }

        private static UserLibDependency HandleJarOnJarDependency(
            FileSystemInfo file, string matchValue, IEnumerable<JarFile> jarFiles, JarFile matchingJar)
        {
            // Lowercased so the lookup ignores case; e.g. "a.jar.Required.by.B" gives "b.jar".
            var dependentOnFileName =
                (file.Name.Substring(matchValue.Length, file.Name.Length - matchValue.Length) + ".jar")
                .ToLowerInvariant();

            var dependingOnJar =
                jarFiles.FirstOrDefault(j => j.Name.ToLowerInvariant() == dependentOnFileName);

            if (dependingOnJar != null)
            {
                return new ResolvedDependency(matchingJar, dependingOnJar);
            }

            return new UnresolvedDependency(matchingJar, dependentOnFileName);
        }

        // identify versions of ModuleDependency relationships by finding which unmatched files match
        private static void ScanForModuleVersionSpecificationFiles(
            IEnumerable<FileInfo> unmatched,
            IReadOnlyCollection<ModuleDependency> moduleDependencies)
        {
            // find which unmatched files match the expected module on jar filename pattern
            foreach (var g in unmatched
                         .SelectMany(u =>
                             moduleDependencies
                                 .Where(d => u.Name.StartsWith(
                                     d.ModuleVersionFileNameWithoutExtension,
                                     StringComparison.OrdinalIgnoreCase))
                                 .Select(d => (file: u, module: d)))
                         .GroupBy(v => v.file.Name))
            {
                // This is unexpected, since a single file can match multiple module relationships
                if (g.Count() > 1)
                {
                    // Logged only; every match is still applied below.
                    logger.Warn($"Unexpected multiple matches for version of depenency between jar and module '{g.Key}'.");
                }

                foreach (var (file, moduleDependency) in g)
                {
                    // The first version file found stays; later ones are ignored.
                    if (moduleDependency.ModuleVersion.HasValue)
                    {
                        logger.Warn(
                            $"Module '{moduleDependency.ModuleName}' that is dependent on jar '{moduleDependency.IsDependentOnJar.Name}'" +
                            $" has a module version already '{moduleDependency.ModuleVersion.Value}', this should not occur.");
                        continue;
                    }

                    // The rest of the file name after the prefix is the version, e.g.
                    // "foo.jar.Orders.1.0" gives "1.0".
                    moduleDependency.ModuleVersion = file.Name.Substring(
                        moduleDependency.ModuleVersionFileNameWithoutExtension.Length,
                        file.Name.Length - moduleDependency.ModuleVersionFileNameWithoutExtension.Length);
                }
            }
        }
    }
}
