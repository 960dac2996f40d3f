/*
 * Gathers the assemblies to be scanned by the dependency container. It loads every file in the
 * application base directory that matches the search patterns and is not blacklisted, then appends
 * the entry assembly and any assemblies from the LoadExtraAssemblies hook, in that order. The
 * first load failure is logged as fatal and rethrown as InvalidOperationException, so the caller
 * gets either the full list or nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.DIContainer
{
    public class DefaultAssemblySource : IAssemblySource
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These are wildcard patterns for DirectoryInfo.GetFiles; they cannot both match one file
        /// name, so no file is listed twice.
        /// </summary>
        private readonly string[] searchPatterns = new[]
        {
            "Zenranix.Modeler.*.dll",
            "Zenranix.Common.dll"
        };

        public DefaultAssemblySource()
        {
        }

        /// <summary>
        /// File names listed here are skipped by exact match on the file name including extension,
        /// for example "Zenranix.Modeler.Foo.dll".
        /// </summary>
        protected virtual ISet<string> BlacklistedLibraries { get; } = new HashSet<string>();

        [NotNull]
        public IEnumerable<Assembly> GetAssemblies()
        {
            var assemblies = new List<Assembly>();

            foreach (var assemblyFile in GetAssemblyFiles())
            {
                logger.Trace("Loading '" + assemblyFile.Name + "'...");

                try
                {
                    // LoadFrom takes the full path, so the file is loaded from the base directory
                    // itself.
                    assemblies.Add(Assembly.LoadFrom(assemblyFile.FullName));
                }
                catch (Exception ex)
                {
                    var message = $"An exception occurred while loading '{assemblyFile.Name}'.";
                    logger.FatalException(message, ex);
                    throw new InvalidOperationException(message, ex);
                }
            }

            // Assembly.GetEntryAssembly can return null, for example under an unmanaged host, so
            // adding it is optional.
            var entryPointAssembly = GetEntryAssembly();
            if (entryPointAssembly != null)
            {
                assemblies.Add(entryPointAssembly);
            }

            try
            {
                // Overrides may throw; their failure is wrapped the same way as a directory load
                // failure.
                assemblies.AddRange(LoadExtraAssemblies());
            }
            catch (Exception ex)
            {
                logger.FatalException("An exception occurred while loading extra assemblies.", ex);
                throw new InvalidOperationException("An exception occurred while loading extra assemblies.", ex);
            }

            logger.Trace($"Loaded {assemblies.Count} assemblies.");

            return assemblies;
        }

        [NotNull]
        protected virtual IEnumerable<Assembly> LoadExtraAssemblies()
        {
            return Enumerable.Empty<Assembly>();
        }

        private bool FilterAssembly(FileInfo assemblyFile)
        {
            // With the default set, the check is an ordinal, case-sensitive match on the bare file
            // name.
            var include = !BlacklistedLibraries.Contains(assemblyFile.Name);
            if (!include) logger.Trace($"Skipped '{assemblyFile.Name}' as it is blacklisted.");
            return include;
        }

        private IEnumerable<FileInfo> GetAssemblyFiles()
        {
            var baseDirectoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            logger.Trace($"Loading assemblies from directory '{baseDirectoryInfo}'.");

            // Lazy: GetFiles and the blacklist filter run only when GetAssemblies enumerates the
            // result.
            return searchPatterns.SelectMany(p => baseDirectoryInfo.GetFiles(p)).Where(FilterAssembly);
        }

        [CanBeNull]
        protected virtual Assembly GetEntryAssembly()
        {
            var assembly = Assembly.GetEntryAssembly();
            if (assembly == null) return null;
            logger.Trace($"Adding entry assembly '{Path.GetFileName(assembly.Location)}'.");
            return assembly;
        }
    }
}
