/*
 * Builds a MEF composition container from every assembly cataloged in the application base
 * directory and exposes it in three ways: callers can add interface-typed instances as exports,
 * resolve a single export, and compose all exports of an extension type. The container is the only
 * shared state, so instances registered through RegisterApi must be in place before
 * ComposeExtensions runs if extensions import them. Unresolvable dependencies are reported through
 * an optional CompositionException rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Extension.Loader.Apis;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extension.Loader
{
    [Service]
    class ExtensionComposer : IExtensionComposer
    {
        [NotNull] readonly CompositionContainer container;

        public ExtensionComposer()
        {
            var catalog = new AggregateCatalog();
            // Only assemblies in the application base directory whose file names end in
            // ".SyviNor.dll" are cataloged; subfolders are not searched.
            Zenranix.Modeler.Utility.EnumerableUtil.ForEach(Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.SyviNor.dll"),
                @file => catalog.Catalogs.Add(new AssemblyCatalog(@file)));
            // The container exports an IDependencyResolver wrapping itself, so parts can import a
            // resolver for the same container.
            container = new CompositionContainer(catalog);
            AttributedModelServices.ComposeExportedValue<IDependencyResolver>(container,
                new DependencyResolverApi(container));
        }

        public void RegisterApi<TApi>(TApi instance)
        {
            // Only interface types pass; registering by a class type fails this precondition.
            Validate.Precondition(typeof(TApi).IsInterface, "Can register only interfaces");
            AttributedModelServices.ComposeExportedValue(container, instance);
        }

        public TApi GetApi<TApi>()
        {
            // MEF throws here unless exactly one export matches TApi.
            return container.GetExportedValue<TApi>();
        }

        public IEnumerable<TExtension> ComposeExtensions<TExtension>(
            out Option<CompositionException> error)
        {
            try
            {
                // For every part exporting TExtension, each of its imports is probed, failing
                // contract names are grouped per part, and one CompositionError is produced per
                // broken part. Example: a part with imports X and Y where only Y cannot be
                // resolved yields one error whose message lists Y.
                var failedExportsWithImportErrors = container.Catalog
                    .SelectMany(part => part.ExportDefinitions, (part, exportDefinition) => new {part, exportDefinition})
                    .Where(c => IsFor<TExtension>(c.exportDefinition))
                    .SelectMany(c => c.part.ImportDefinitions, (c, importDefinition) => new {c, importDefinition})
                    .Where(c => IsInvalidImport(c.importDefinition))
                    .GroupBy(c => c.c.part, c => c.importDefinition.ContractName)
                    .Select(brokenImportsPerExport => new
                    {
                        brokenImportsPerExport,
                        compositionElement = (ICompositionElement)brokenImportsPerExport.Key
                    })
                    .Select(c => new
                    {
                        c,
                        errorMessage = $"Extension {c.compositionElement.DisplayName} cannot be loaded because the following dependency(s) cannot be resolved: {c.brokenImportsPerExport.CommaSeparated()}"
                    })
                    .Select(c => new CompositionError(c.errorMessage, c.c.compositionElement))
                    .ToArray();
                error = failedExportsWithImportErrors.Any()
                    ? Option.Some(new CompositionException(failedExportsWithImportErrors))
                    : Option.None;
                // Values are still composed even when errors were collected, so callers may get
                // both a result and an error.
                return container.GetExportedValues<TExtension>().ToArray();
            }
            catch (CompositionException thrownError)
            {
                // A thrown composition failure replaces any collected errors and yields an empty
                // sequence.
                error = Option.Some(thrownError);
                return Enumerable.Empty<TExtension>();
            }
        }

        static bool IsFor<TType>(ExportDefinition exportDefinition)
        {
            // Exports are matched by comparing their ExportTypeIdentity metadata with the full
            // name of TType.
            return (string)exportDefinition.Metadata["ExportTypeIdentity"] == typeof(TType).FullName;
        }

        bool IsInvalidImport(ImportDefinition impDef)
        {
            try
            {
                // Any exception from resolving the import, such as a cardinality mismatch, marks
                // it invalid.
                container.GetExports(impDef);
            }
            catch
            {
                return true;
            }

            return false;
        }
    }
}
