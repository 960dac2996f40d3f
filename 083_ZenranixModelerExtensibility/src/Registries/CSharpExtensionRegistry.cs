using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.Manifest;
using Zenranix.Modeler.Extensibility.Services;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Events;

namespace Zenranix.Modeler.Extensibility.Registries
{
    /// <summary>
    /// Loads .NET extensions: the assembly the manifest names is composed over MEF, and every part it
    /// exports that is an extension (an ExtensionBase) is created, its imports satisfied from the other
    /// parts of the assembly (and of the extension libraries beside it that it references) and, for the
    /// Extensions API's interfaces, from the IDE's own services.
    /// An extension whose imports can't be satisfied is not loaded. Unloading disposes the extension's
    /// parts and composition; the assembly itself stays in the IDE's process (net48 can't unload it).
    /// The IDE's sign-in and sign-out reach the loaded UI extensions' subscriptions (UserSignedIn, UserSignedOut).
    /// </summary>
    [Service]
    public class CSharpExtensionRegistry : ExtensionRegistryBase<CSharpExtensionInfo>
    {
        private readonly IContainer container;

        public CSharpExtensionRegistry(IExtensionManagementErrorHandler extensionManagementErrorHandler, IContainer container, ISignInManager signInManager)
            : base(extensionManagementErrorHandler)
        {
            this.container = container;
            signInManager.UserSignedIn += () => ExtensionWebServer.Raise<UserSignedIn>(LoadedExtensionsOf<object>());
            signInManager.UserSignedOut += () => ExtensionWebServer.Raise<UserSignedOut>(LoadedExtensionsOf<object>());
        }

        public override ExtensionType ExtensionType => ExtensionType.CSharp;

        /// <summary>
        /// The loaded extensions of one kind (an extension class of the API, or one of its internal interfaces).
        /// </summary>
        public IEnumerable<TKind> LoadedExtensionsOf<TKind>() =>
            LoadedExtensions.SelectMany(info => info.Extensions).OfType<TKind>();

        protected override CSharpExtensionInfo Load(ExtensionLoadInfo extensionLoadInfo, bool supportsUnloading, bool useSeparateContext)
        {
            // The API's translated texts, which extensions' parts may read as they are made.
            ExtensionLocalizationProvider.Init();
            var manifest = (CSharpExtensionManifest)extensionLoadInfo.Manifest;
            var assembly = Assembly.LoadFrom(Path.Combine(extensionLoadInfo.ExtensionDirectory, manifest.Assembly));
            var catalog = new AssemblyCatalog(assembly);
            // The extension libraries in its folder that the assembly references (those that reference the Extensions API
            // too) satisfy its imports with their parts as well, as the data importer's build steps take its library's services.
            // Each is loaded as the assembly's reference binds: the IDE's own copy where the IDE has that assembly, else the
            // file in the folder (a package the folder holds too, e.g. System.Threading.Tasks.Extensions, loaded from there
            // would be a second copy whose types are not the IDE's).
            var libraries = assembly.GetReferencedAssemblies().Where(name => name.Name != typeof(ExtensionBase).Assembly.GetName().Name)
                .Select(name => Path.Combine(extensionLoadInfo.ExtensionDirectory, name.Name + ".dll")).Where(File.Exists).Select(path => Assembly.Load(AssemblyName.GetAssemblyName(path)))
                .Where(library => library.GetReferencedAssemblies().Any(name => name.Name == typeof(ExtensionBase).Assembly.GetName().Name));
            var composition = new CompositionContainer(new AggregateCatalog(libraries.Select(library => new AssemblyCatalog(library)).Prepend(catalog)),
                CompositionOptions.DisableSilentRejection, new HostServicesExportProvider(container));
            try
            {
                // The one service that belongs to the extension rather than to the IDE: paths in its
                // own folder.
                var extensionServices = new CompositionBatch();
                extensionServices.AddExportedValue<IExtensionFileService>(new ExtensionFileService(extensionLoadInfo.ExtensionDirectory));
                composition.Compose(extensionServices);

                var extensions = new List<ExtensionBase>();
                foreach (var partDefinition in catalog.Parts)
                {
                    if (!partDefinition.ExportDefinitions.Any())
                    {
                        continue;
                    }

                    var part = partDefinition.CreatePart();
                    composition.SatisfyImportsOnce(part);
                    foreach (var exportDefinition in partDefinition.ExportDefinitions)
                    {
                        if (part.GetExportedValue(exportDefinition) is ExtensionBase extension && !extensions.Contains(extension))
                        {
                            extensions.Add(extension);
                        }
                    }
                }

                if (extensions.Count == 0)
                {
                    throw new InvalidOperationException($"The assembly '{manifest.Assembly}' exports no extension.");
                }

                // Their menus, top-bar buttons and panes are in the IDE while they are loaded.
                container.Resolve<IUIExtensionHost>().Add(extensions);
                return new CSharpExtensionInfo(extensionLoadInfo, supportsUnloading, extensions, composition);
            }
            catch
            {
                composition.Dispose();
                throw;
            }
        }

        protected override void Unload(CSharpExtensionInfo extension)
        {
            container.Resolve<IUIExtensionHost>().Remove(extension.Extensions);
            foreach (var disposable in extension.Extensions.OfType<IDisposable>())
            {
                disposable.Dispose();
            }

            extension.Composition.Dispose();
        }

        /// <summary>
        /// Hands an extension's imports of the Extensions API's interfaces the IDE's service of that
        /// interface. Nothing else of the IDE is exported to extensions.
        /// </summary>
        private class HostServicesExportProvider : ExportProvider
        {
            private static readonly Assembly ExtensionsApiAssembly = typeof(ExtensionBase).Assembly;

            private readonly IContainer container;

            public HostServicesExportProvider(IContainer container)
            {
                this.container = container;
            }

            protected override IEnumerable<Export> GetExportsCore(ImportDefinition definition, AtomicComposition atomicComposition)
            {
                var contract = definition as ContractBasedImportDefinition;
                var serviceType = contract == null ? null : ExtensionsApiAssembly.GetType(contract.RequiredTypeIdentity ?? contract.ContractName, throwOnError: false);
                if (serviceType == null || !serviceType.IsInterface)
                {
                    return Enumerable.Empty<Export>();
                }

                object service;
                try
                {
                    service = container.Resolve(serviceType);
                }
                catch (Exception)
                {
                    // The IDE has no service for this interface.
                    return Enumerable.Empty<Export>();
                }

                return new[] { new Export(contract.ContractName, () => service) };
            }
        }
    }

    public class CSharpExtensionInfo : LoadedExtensionInfo
    {
        public CSharpExtensionInfo(ExtensionLoadInfo extensionLoadInfo, bool supportsUnloading, IReadOnlyList<ExtensionBase> extensions, CompositionContainer composition)
            : base(extensionLoadInfo, supportsUnloading)
        {
            Extensions = extensions;
            Composition = composition;
        }

        public IReadOnlyList<ExtensionBase> Extensions { get; }

        public CompositionContainer Composition { get; }
    }
}
