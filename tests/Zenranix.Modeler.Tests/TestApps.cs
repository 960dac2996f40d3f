using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// An app for a test: a blank app with the given modules, saved as an .mpr in a temporary folder
    /// and opened through the IDE's own services from the container as the start builds it. Dispose
    /// closes the app and deletes the folder.
    /// <code>
    /// using var app = TestApps.Create("Orders", "Sales", "Stock");
    /// var module = app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == "Sales");
    /// var service = app.Container.Resolve&lt;ISomeService&gt;();
    /// </code>
    /// </summary>
    public sealed class TestApps : IDisposable
    {
        private TestApps(IContainer container, string directory, IProject project)
        {
            Container = container;
            Directory = directory;
            Project = project;
        }

        /// <summary>The container the app was opened with (also the ServiceLocator's).</summary>
        public IContainer Container { get; }

        /// <summary>The temporary folder of the app; Project.FilePath is the .mpr in it.</summary>
        public string Directory { get; }

        /// <summary>The opened app, the IProjectManager's current project.</summary>
        public IProject Project { get; }

        public IProjectManager ProjectManager => Container.Resolve<IProjectManager>();

        /// <summary>
        /// Creates a blank app named <paramref name="name"/> (one module "Main" when no module
        /// names are given), writes it as an .mpr and opens it.
        /// </summary>
        public static TestApps Create(string name = "App", params string[] moduleNames) => Create(CreateContainer(), name, moduleNames);

        /// <summary>
        /// The same, opened in <paramref name="container"/> (e.g. <see cref="Core"/>, for a test that needs the IDE's core).
        /// </summary>
        public static TestApps Create(IContainer container, string name, params string[] moduleNames)
        {
            var directory = Path.Combine(Path.GetTempPath(), "zx-app-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(directory);
            var filePath = Path.Combine(directory, name + ".mpr");

            var project = new Project();
            foreach (var moduleName in moduleNames.Length == 0 ? new[] { "Main" } : moduleNames)
                project.AddModule(new Module(project, moduleName));
            // As the IDE's blank app package has it: the user role Administrator (System's Administrator
            // module role) is the app's administrator role, which the deployment's metadata names.
            var administrator = new Zenranix.Modeler.Security.UserRole(project.Security, "Administrator");
            administrator.AddModuleRole(SystemModule.AdministratorModuleRoleId);
            typeof(Zenranix.Modeler.Projects.Security.ProjectSecurity).GetMethod("AddUserRole", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(project.Security, new object[] { administrator });
            ((Zenranix.Modeler.Projects.Security.ProjectSecurity)project.Security).AdminUserRoleName = administrator.Name;

            var saved = container.Resolve<IProjectSaver>().SaveProject(project, filePath, DatabaseFormat.Version2);
            if (!saved.Successful)
                throw new InvalidOperationException("The blank app could not be written: " + saved);

            return new TestApps(container, directory, Open(container, filePath));
        }

        /// <summary>
        /// A new app named <paramref name="name"/> as New App makes it: 104's creator makes it in a temporary folder from the
        /// bundled blank app package (module MyFirstModule, its responsive layout and navigation profile) and opens it. The
        /// creator's last step (expanding the new module in the project explorer, a dock tool window not made under Mono, see
        /// StartTests) stops after the app is made and opened.
        /// </summary>
        public static TestApps CreateNew(IContainer container, string name)
        {
            var directory = Path.Combine(Path.GetTempPath(), "zx-new-" + Guid.NewGuid().ToString("N"));
            var settings = new ProjectHandling.Creators.AppSettings
            {
                AppName = name,
                ProjectDirectory = directory,
                DefaultLanguage = new Zenranix.Modeler.Settings.Language(null, "en_US", "English, United States"),
            };
            try { container.Resolve<ProjectHandling.Creators.IProjectCreator>().CreateProject(ProjectHandling.Creators.AppTemplate.Blank, settings); }
            catch (InvalidOperationException stop) when (stop.StackTrace.Contains("GetToolWindowContent")) { }
            return new TestApps(container, directory, container.Resolve<IProjectManager>().Project);
        }

        /// <summary>
        /// The Pro service's stand-in (stubs/ProServiceServer), started once for the rest of the run: its address is the
        /// tests' setting ProService, as App.config's. The DPA analytics listeners (066) of each container made with that setting ask it for the
        /// analytics settings (usage sending off) at their first send, which may come 30 seconds after their test (the
        /// buffer's window); where nothing listened, each send failed and its listener's Retry subscribed again on a pool
        /// timer up to the runtime's exit (a crash at exit once).
        /// </summary>
        internal static string ProService => ProServiceStandIn.Server.Address.TrimEnd('/');

        internal static System.Collections.Generic.IReadOnlyList<string> ProServiceRequests => ProServiceStandIn.Server.Requests;

        // A class of its own, made at its first use: the tests' other domains, whose folder (the program's) holds no stand-in,
        // load TestApps without it.
        private static class ProServiceStandIn
        {
            internal static readonly ProServiceServer.ProServiceServer Server = new ProServiceServer.ProServiceServer("http://localhost/");
        }

        // A port of this machine that nothing listens on: the tests' local stand-ins serve there.
        public static int FreeLocalPort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // The IDE's core, made once a process (a domain) as the start makes it: Program.RunMainWindow resolves
        // IModelerGui, whose Init (ModelerCore.Init, once a process) starts the storage, the plug-ins and the
        // System module. Run without a window, as the tests' other containers (headless).
        private static readonly Lazy<IContainer> core = new Lazy<IContainer>(() =>
        {
            var container = NewContainer();
            container.Resolve<Zenranix.Modeler.Core.Gui.IApplicationRunModeProvider>().InitOnce(true);
            container.Resolve<Zenranix.Modeler.Core.Gui.IModelerGui>();
            return container;
        });

        /// <summary>
        /// The container of the IDE's core (ModelerCore.Instance), made on first use; made the ServiceLocator's
        /// again, and its type cache the storage's (Database.TypeCache, TypeWalk), as a test may have made its
        /// own container and storage since.
        /// </summary>
        public static IContainer Core
        {
            get
            {
                ServiceLocator.Initialize(core.Value);
                var typeCache = core.Value.Resolve<IDatabaseManager>().TypeCache;
                typeof(Database).GetProperty(nameof(Database.TypeCache)).SetValue(null, typeCache);
                Zenranix.Modeler.Storage.TypeWalks.TypeWalk.Init(typeCache);
                return core.Value;
            }
        }

        /// <summary>
        /// The container as the start builds it, with the storage, the run mode and the document types initialised as the core does
        /// (and the services of <paramref name="testServices"/> beside the IDE's).
        /// </summary>
        public static IContainer CreateContainer(params Type[] testServices)
        {
            var container = NewContainer(testServices);
            container.Resolve<IDatabaseManager>().Init(
                new System.Collections.Generic.HashSet<System.Reflection.Assembly> { typeof(Project).Assembly },
                typeof(Project),
                container.ResolveAll<IStorageTypeConvertersProvider>().SelectMany(p => p.Converters),
                ModelerVersion.GetVersionText(),
                typeof(Program).Assembly.GetName().Version.ToString());
            // As the core's start does next for a run without a window: the run mode, and the
            // document types registered (the registry's plugin init), so a new Project() gets its
            // project documents.
            container.Resolve<Zenranix.Modeler.Core.Gui.IApplicationRunModeProvider>().InitOnce(true);
            container.Resolve<Zenranix.Modeler.Common.DocumentTypeRegistry>().Init();
            // The System module, which every app then clones in: the core's plug-in init loads it from
            // the bundled System app (SystemModulePlugin).
            ((Zenranix.Modeler.Plugins.IPlugin)container.Resolve(typeof(Program).Assembly.GetType("Zenranix.Modeler.Core.SystemModulePlugin"))).Init();
            return container;
        }

        // The container as the start builds it, its services not yet initialised.
        private static IContainer NewContainer(params Type[] testServices)
        {
            // The Eto application on the WPF platform, as the start makes it before the container
            // (services such as KeysPressedProvider read Application.Instance).
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platform.Instance ?? new Eto.Wpf.Platform()).Attach(null);
            RegisterPlainWebBrowserHandler();
            // The IDE's assemblies as the start's assembly source takes them (with Zenranix.Common), and the
            // Extensions API's interfaces that the IDE names it serves (ImportServiceInterfaces, which Mono
            // can't read from an assembly whose WPF attributes don't load).
            var types = new LoadableTypesProvider(typeof(Program).Assembly,
                typeof(Zenranix.Common.IUrlResolver).Assembly, typeof(Zenranix.StudioPro.ExtensionsAPI.ExtensionBase).Assembly);
            foreach (var type in testServices)
                types.GetTypes().Add(type);
            var container = Program.CreateContainer(types);
            // Progress shows the simple progress dialog (the IDE's enable-simple-progress option): the
            // full one is a UIFramework dialog, whose handler is a WPF window.
            container.Resolve<Zenranix.Modeler.UIFramework.Progress.IProgressSettings>().EnableSimpleProgress = true;
            return container;
        }

        /// <summary>
        /// The web browser's handler the start gives the platform where 002's WPF one does not load (under Mono).
        /// </summary>
        internal static void RegisterPlainWebBrowserHandler() =>
            typeof(Program).GetMethod("RegisterPlainWebBrowserHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);

        /// <summary>
        /// Loads the .mpr and makes it the current app, as the opener's load and initialise steps do.
        /// </summary>
        public static IProject Open(IContainer container, string filePath)
        {
            var loadResult = container.Resolve<IProjectFileLoader>().Load(new SilentProgressInfo(), filePath);
            if (loadResult.Status != LoadResultStatus.Success)
                throw new InvalidOperationException("The app could not be loaded: " + loadResult.Status, loadResult.Exception);

            var projectManager = container.Resolve<IProjectManager>();
            projectManager.Project = loadResult.Project;
            loadResult.Project.PostprocessProject();
            projectManager.RaiseProjectOpened(false);
            return loadResult.Project;
        }

        public void Dispose()
        {
            var projectManager = ProjectManager;
            if (projectManager.Project != null)
            {
                var project = projectManager.Project;
                projectManager.Project = null;
                projectManager.RaiseProjectClosed(project, false);
            }
            if (System.IO.Directory.Exists(Directory))
                System.IO.Directory.Delete(Directory, true);
        }
    }
}
