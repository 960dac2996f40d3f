/*
 * Writes every web-exported layout and page as a JavaScript file, then the nanoflows those forms
 * depend on, and on a full export an index script. ExportForms runs all of this inside one global
 * transaction. A changed-documents processor calls back for each document, and WriteForm writes
 * the form and records the identifiers it resolved. The nanoflows among those identifiers are
 * handed to WriteNanoflows, which also follows the nanoflows each written nanoflow resolves. Short
 * ids and the set of nanoflows ever exported stay on the instance between calls, so incremental
 * updates can reuse them. Legacy pluggable widget names collected while writing forms fail the
 * deployment once the nanoflows are written.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Deployment.Local.Optimizations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Export.Web
{
    /// <summary>
    /// Counts from one ExportForms call; nanoflowsExported counts the distinct nanoflows written in
    /// that call.
    /// </summary>
    public class ModernFormExportResult
    {
        public readonly int layoutsExported;
        public readonly int pagesExported;
        public readonly int nanoflowsExported;

        public ModernFormExportResult(int layoutsExported, int pagesExported, int nanoflowsExported)
        {
            this.layoutsExported = layoutsExported;
            this.pagesExported = pagesExported;
            this.nanoflowsExported = nanoflowsExported;
        }
    }

    [ServiceAttribute]
    public class ModernFormExporter : IModernFormExporter
    {
        /// <summary>
        /// Joined with a form's short id to build its scope id, so layout short id 3 gives "l3" and
        /// page short id 3 gives "p3".
        /// </summary>
        public const string LAYOUT_SCOPE_ID_PREFIX = "l";
        private const string PAGE_SCOPE_ID_PREFIX = "p";

        private IFileSystem fileSystem;
        private ISnapshotManager snapshotManager;
        private IModernWebNanoflowWriter nanoflowWriter;
        private IServiceWorkerGenerator serviceWorkerGenerator;
        private IGlobalTransactionManager globalTransactionManager;
        private readonly ChangedDocumentsProcessor<string[]> processor = new ChangedDocumentsProcessor<string[]>(true, false);

        /// <summary>
        /// Maps a form's ID to its short id. It survives incremental updates so a form keeps the
        /// same scope id, and it is cleared only on a full export.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, int> shortIds = new ConcurrentDictionary<Guid, int>();
        /// <summary>
        /// Every nanoflow written by this instance since it was created; it is not cleared in this
        /// class. Incremental updates use it to find changed nanoflows that must be rewritten. It
        /// can hold the same nanoflow more than once.
        /// </summary>
        private readonly ConcurrentBag<Nanoflow> allExportedNanoflows = new ConcurrentBag<Nanoflow>();
        /// <summary>
        /// Used as a concurrent set of nanoflows written in the current call; the int value is
        /// unused. It stops a nanoflow being written twice and supplies the exported count.
        /// </summary>
        private readonly ConcurrentDictionary<Nanoflow, int> currentExportedNanoflows = new ConcurrentDictionary<Nanoflow, int>();
        /// <summary>
        /// Starts at -1 so the first Interlocked.Increment hands out 0.
        /// </summary>
        private int nextShortId = -1;

        public ModernFormExporter(IFileSystem fileSystem,
            ISnapshotManager snapshotManager, IModernWebNanoflowWriter nanoflowWriter,
            IServiceWorkerGenerator serviceWorkerGenerator, IGlobalTransactionManager globalTransactionManager)
        {
            this.fileSystem = fileSystem;
            this.snapshotManager = snapshotManager;
            this.nanoflowWriter = nanoflowWriter;
            this.serviceWorkerGenerator = serviceWorkerGenerator;
            this.globalTransactionManager = globalTransactionManager;
        }

        public ModernFormExportResult ExportForms(IProject project, IProgressInfo info, DeploymentSettings settings, bool updateRunningProject)
        {
            string layoutsDirectory = WebUILocations.GetLayoutsDeploymentDirectory(project);
            string pagesDirectory = WebUILocations.GetPagesDeploymentDirectory(project);
            // The folders the export writes into are made here (as the native export makes its own): an app not
            // deployed before has none.
            fileSystem.CreateDirectory(layoutsDirectory);
            fileSystem.CreateDirectory(pagesDirectory);
            fileSystem.CreateDirectory(WebUILocations.GetNanoflowsDirectory(project));
            bool enableScopedSeleniumClasses = ShouldEnableScopedSeleniumClasses(project);

            // On a full export the counter restarts and shortIds is cleared, so every form gets a
            // fresh number from 0.
            if (!updateRunningProject)
            {
                shortIds.Clear();
                nextShortId = -1;
            }

            // An incremental update passes only the changed and deleted document IDs; a full
            // export passes Unknown.
            var projectChangesSinceDeployment = updateRunningProject ? ProjectChanges.From(snapshotManager.ChangedDocumentsIDs, snapshotManager.DeletedDocumentsIDs) : ProjectChanges.Unknown;

            int exportedPagesCount = 0;
            int exportedLayoutsCount = 0;
            // Cleared per call so nanoflows written by an earlier call are written again and are
            // not counted from that call.
            currentExportedNanoflows.Clear();

            globalTransactionManager.JustDo(() =>
            {
                IReadOnlyCollection<string[]> JS_dependencies = processor.ProcessChangedDocuments(project, projectChangesSinceDeployment, document =>
                {
                    // A cancelled run returns empty results, so that document adds no dependencies
                    // or widget warnings.
                    if (info.IsCancellationRequested)
                    {
                        return (Array.Empty<IIdentifier>(), Array.Empty<string>());
                    }

                    switch (document)
                    {
                        case Layout layout when layout.IsWebExported:
                            string layoutName = layout.Identifier.FullName;
                            string layoutPath = Path.Combine(layoutsDirectory, layoutName + ".js");
                            var layoutWriterResult = WriteForm(layout, layoutPath, (index, writer) => new ModernWebLayoutWriter(layout, layoutPath, LAYOUT_SCOPE_ID_PREFIX + index, writer, enableScopedSeleniumClasses, fileSystem));
                            // Interlocked keeps the counts correct if the processor invokes this
                            // callback on several threads.
                            Interlocked.Increment(ref exportedLayoutsCount);
                            return (layoutWriterResult.Item1, layoutWriterResult.Item2.ToArray());
                        case Page page when page.IsWebExported:
                            string pageName = page.Identifier.FullName;
                            string pagePath = Path.Combine(pagesDirectory, pageName + ".js");
                            var pageWriterResult = WriteForm(page, pagePath, (index, writer) => new ModernWebPageWriter(page, pagePath, PAGE_SCOPE_ID_PREFIX + index, writer, enableScopedSeleniumClasses, fileSystem));
                            Interlocked.Increment(ref exportedPagesCount);
                            return (pageWriterResult.Item1, pageWriterResult.Item2.ToArray());
                        default:
                            return (Array.Empty<IIdentifier>(), Array.Empty<string>());
                    }
                });

                // Every nanoflow identifier the form writers resolved is turned back into its
                // nanoflow.
                var dependentNanoflows = processor.AllDependencies.OfType<NanoflowIdentifier>().Select(nanoflowIdentifier => nanoflowIdentifier.Resolve(project));

                // A full export writes all dependent nanoflows. An incremental one rewrites
                // previously exported nanoflows whose document changed, plus dependent nanoflows
                // never exported before. For example, if A and B were exported, B changed, and the
                // forms now depend on A and C, then B and C are written.
                var nanoflowsToExport = projectChangesSinceDeployment.IsUnknown
                    ? dependentNanoflows
                    : allExportedNanoflows
                        .Where(nanoflow => projectChangesSinceDeployment.ChangedDocumentsIDs.Contains(nanoflow.ID))
                        .Concat(dependentNanoflows.Except(allExportedNanoflows));

                WriteNanoflows(project, nanoflowsToExport, info.CancellationToken);

                // Widget names from all forms, deduplicated and sorted so the message lists each
                // widget once in a stable order.
                var pluggableWidgetWarnings = JS_dependencies
                    .SelectMany(w => w)
                    .Distinct()
                    .OrderByAlphaNumeric(x => x).ToArray();

                // The throw comes after nanoflows are written but inside the transaction callback,
                // so it propagates out of JustDo.
                if (pluggableWidgetWarnings.Any())
                {
                    throw new DeploymentException("Deployment failed during export of pluggable widgets.", "Please make sure the following pluggable widgets are updated to the latest version available in the marketplace.\nIf you own any of these widgets, please check if they were generated using the latest version of pluggable-widgets-tools and are ES6 modules:\n" +
                        Zenranix.Modeler.Utility.EnumerableUtil.Separated(pluggableWidgetWarnings.Select(package => " • " + package), "\n"));
                }
            });

            // The index script is written only on a full export; an update of a running project
            // leaves it alone.
            if (!updateRunningProject)
            {
                using (PerformanceLogger.Measure(504, "Global modern web export"))
                {
                    WriteIndexPage(project, settings);
                }
            }

            // The nanoflow count covers nanoflows found recursively as well as those picked
            // directly.
            return new ModernFormExportResult(exportedLayoutsCount, exportedPagesCount, currentExportedNanoflows.Count);
        }

        private (IEnumerable<IIdentifier>, IList<string>) WriteForm<T>(T form, string filePath, Func<string, TextWriter, ModernFormWriter<T>> factory) where T : FormBase
        {
            using (var writer = fileSystem.OpenNewTextFileForWriting(filePath))
            {
                // A form seen before keeps its number. A new form takes the next counter value, so
                // the first three new forms get 0, 1 and 2.
                int shortId = shortIds.GetOrAdd(form.ID, (Guid _) => Interlocked.Increment(ref nextShortId));
                var formWriter = factory(shortId.ToString(), writer);

                // TrackResolves returns what was resolved while the form was written; those
                // identifiers become the form's dependencies. The writer's legacy pluggable
                // widgets become the warnings.
                return (ResolveCache.Instance.TrackResolves(() =>
                {
                    formWriter.Write();
                }).Select(identifiable => identifiable.Identifier), formWriter.LegacyPluggableWidgets);
            }
        }

        private void WriteNanoflows(IProject project, IEnumerable<Nanoflow> nanoflows, CancellationToken cancellationToken)
        {
            // Works in rounds. Each round writes the current set in parallel and collects the
            // nanoflows those writes resolved as the next set. It stops when a round yields
            // nothing new or cancellation is requested. Cycles end because WriteNanoflow returns
            // nothing for a nanoflow already written in this call.
            var newNanoflows = new ConcurrentBag<Nanoflow>(nanoflows);
            while (!newNanoflows.IsEmpty && !cancellationToken.IsCancellationRequested)
            {
                var newNanoflowsToExport = new ConcurrentBag<Nanoflow>();
                newNanoflows.AsParallel().WithCancellation(cancellationToken).ForEach(nanoflow =>
                {
                    // Added before WriteNanoflow checks for a duplicate, which is why the bag can
                    // repeat entries.
                    allExportedNanoflows.Add(nanoflow);
                    WriteNanoflow(project, nanoflow).OfType<Nanoflow>().ForEach(newNanoflowsToExport.Add);
                });
                newNanoflows = newNanoflowsToExport;
            }
        }

        private IEnumerable<IIdentifiable> WriteNanoflow(IProject project, Nanoflow nanoflow)
        {
            // TryAdd fails when another branch already wrote this nanoflow in the current call, so
            // it is neither rewritten nor queued again.
            if (!currentExportedNanoflows.TryAdd(nanoflow, 0))
            {
                return Enumerable.Empty<Nanoflow>();
            }

            string fileName = nanoflow.Identifier.FullName + ".js";
            string filePath = Path.Combine(WebUILocations.GetNanoflowsDirectory(project), fileName);

            using (var writer = fileSystem.OpenNewTextFileForWriting(filePath))
            {
                return ResolveCache.Instance.TrackResolves(() =>
                {
                    nanoflowWriter.Write(nanoflow, writer, ShouldEnableScopedSeleniumClasses(project));
                });
            }
        }


        private void WriteIndexPage(IProject project, DeploymentSettings settings)
        {
            // Carries the project's language codes and the scoped Selenium class flag to the index
            // writer.
            var writerContext = new ModernWebExportContext(project.Settings.LanguageSettings.GetLanguageCodes(), ShouldEnableScopedSeleniumClasses(project));
            IEnumerable<SystemText> clientSystemTexts = project.SystemTextCollection.GetClientSystemTexts();
            string indexFilePath = Path.Combine(WebUILocations.GetDeploymentDirectory(project), "index.js");

            using (var writer = fileSystem.OpenNewTextFileForWriting(indexFilePath))
            {
                new ModernWebIndexWriter(writerContext, writer, clientSystemTexts, serviceWorkerGenerator).Write(project, settings);
            }
        }

        private bool ShouldEnableScopedSeleniumClasses(IProject project)
        {
            // Looks for a Boolean system constant named EnableScopedSeleniumClasses and compares
            // its default value, lower-cased, with "true". If the constant is missing, the null
            // result does not equal "true" and the method returns false.
            return project.GetDocuments<Constant>(ModuleTypeFilter.System)
                              .FirstOrDefault(c => c.Name == "EnableScopedSeleniumClasses" && c.DataType == DataType.Boolean)?.DefaultValue.ToLowerInvariant() == "true";
        }

    }
}
