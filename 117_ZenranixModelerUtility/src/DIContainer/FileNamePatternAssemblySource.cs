/*
 * Loads assemblies from the application base directory whose file names match searchPatterns, then
 * adds the entry assembly and whatever LoadExtraAssemblies returns. Subclasses can replace the
 * protected patterns, filter files through ShouldIncludeAssembly, substitute the entry assembly
 * and add extras. Any load failure is logged as fatal and rethrown wrapped in
 * InvalidOperationException, so one bad file aborts the whole list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.DIContainer
{
    public class FileNamePatternAssemblySource : IAssemblySource
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Wildcard patterns for DirectoryInfo.GetFiles, which searches only the top directory; a
        /// file matching several patterns is returned once per pattern.
        /// </summary>
        protected IEnumerable<string> searchPatterns = new[]
        {
            "Zenranix.Modeler.*.dll",
            "Zenranix.Governance.*.dll",
            "Zenranix.Common.dll"
        };

        public IEnumerable<Assembly> GetAssemblies()
        {
            var assemblies = new List<Assembly>();

            foreach (var assemblyFile in GetAssemblyFiles())
            {
                LoggerUtil.Trace(logger, $"Loading '{assemblyFile.Name}'...");
                try
                {
                    // Loads by full path with Assembly.LoadFrom.
                    assemblies.Add(Assembly.LoadFrom(assemblyFile.FullName));
                }
                catch (Exception e)
                {
                    var message = $"An exception occurred while loading '{assemblyFile.Name}'.";
                    LoggerUtil.FatalException(logger, message, e);
                    throw new InvalidOperationException(message, e);
                }
            }

            var entryAssembly = GetEntryAssembly();
            // A null entry assembly, as when hosted from unmanaged code, is skipped rather than
            // treated as an error.
            if (entryAssembly != null)
            {
                LoggerUtil.Trace(logger, $"Adding entry assembly '{Path.GetFileName(entryAssembly.Location)}'.");
                assemblies.Add(entryAssembly);
            }

            try
            {
                // AddRange enumerates inside the try, so exceptions raised while an override's
                // lazy sequence is enumerated are also caught here.
                assemblies.AddRange(LoadExtraAssemblies());
            }
            catch (Exception e)
            {
                LoggerUtil.FatalException(logger, "An exception occurred while loading extra assemblies.", e);
                throw new InvalidOperationException("An exception occurred while loading extra assemblies.", e);
            }

            LoggerUtil.Trace(logger, $"Loaded {assemblies.Count} assemblies.");

            return assemblies;
        }

        protected virtual IEnumerable<Assembly> LoadExtraAssemblies()
        {
            return Enumerable.Empty<Assembly>();
        }

        protected virtual bool ShouldIncludeAssembly(FileInfo assemblyFile)
        {
            return true;
        }

        private IEnumerable<FileInfo> GetAssemblyFiles()
        {
            var baseDirectoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            LoggerUtil.Trace(logger, $"Loading assemblies from directory '{baseDirectoryInfo}'.");

            // Lazy: the directory is read and ShouldIncludeAssembly is applied per file only when
            // the foreach in GetAssemblies runs.
            return searchPatterns.SelectMany(p => baseDirectoryInfo.GetFiles(p)).Where(ShouldIncludeAssembly);
        }

        [CanBeNull]
        protected virtual Assembly? GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }
    }
}
