using System;
using System.Linq;
using System.Windows;
using Eto;
using Zenranix.Modeler.Core.View.InfoWindow;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Windows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Gui.DIContainer;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler
{
    /// <summary>
    /// The IDE's start (the pattern of the Version Selector's App): WPF and WinForms, Eto on the WPF
    /// platform, the container over the IDE's assemblies, the project's Eto handlers, colours and
    /// styles, then the main window and the project named on the command line.
    /// </summary>
    public static partial class Program
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        [STAThread]
        public static void Main(string[] args)
        {
            NLogLogManager.ConfigureDefaultLogging();

            // A WPF Application must exist before the services that hook Application.Current.
            var wpfApplication = new System.Windows.Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            InitEtoForms();

            var typesProvider = new AssemblyTypesProvider(new GuiAssemblySource());
            var container = CreateContainer(typesProvider);

            // The IDE runs with its window: not headless.
            container.Resolve<Core.Gui.IApplicationRunModeProvider>().InitOnce(false);

            RegisterPlatformHandlers(typesProvider, container);

            // The WPF handlers of the dialog base classes (DialogBase, TransparentDialog, DialogIcon).
            HandlerUtil.RegisterDialogHandlers();

            // Unhandled exceptions on the WPF dispatcher go to the IDE's exception handling.
            new Zenranix.Modeler.ExceptionHandling.PlatformExceptionHandler().Init();

            InitUICulture();
            InitStyles(typesProvider);

            var splashScreen = InfoWindowProvider.Create(new SplashScreenViewModel());
            splashScreen.Show();

            logger.Info("Zenranix Modeler started.");

            // The core, the main window and the command line, then the WPF message loop until the main
            // window closes (Program.MainWindow.cs, which comes in with 015's main window).
            var mainWindowRan = false;
            RunMainWindow(container, wpfApplication, splashScreen, ref mainWindowRan);
            if (mainWindowRan)
            {
                return;
            }

            splashScreen.Close();
            wpfApplication.Shutdown();
        }

        static partial void RunMainWindow(IContainer container, System.Windows.Application wpfApplication, Eto.Forms.Form splashScreen, ref bool mainWindowRan);

        /// <summary>
        /// Eto on the WPF platform, attached to the running WPF application instead of starting a
        /// second message loop.
        /// </summary>
        private static Eto.Forms.Application InitEtoForms()
        {
            var application = new Eto.Forms.Application(new Eto.Wpf.Platform());
            application.Attach(null);
            return application;
        }

        /// <summary>
        /// Builds the container from the given types and makes it the ServiceLocator's.
        /// </summary>
        public static IContainer CreateContainer(ITypesProvider typesProvider)
        {
            var container = new ContainerFactory(typesProvider).CreateContainer();
            ServiceLocator.Initialize(container);
            return container;
        }

        /// <summary>
        /// The IDE's own extensions, which the build lays out beside the program (extensions/), loaded for the session.
        /// </summary>
        public static void LoadIdeLevelExtensions(IContainer container)
        {
            container.Resolve<Extensibility.IIdeLevelExtensionLoader>().LoadExtensions(
                System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Program).Assembly.Location), "extensions"));
        }

        /// <summary>
        /// Registers every [PlatformHandler] class with Eto, its constructor taking services from the
        /// container, and the WPF handlers that carry no such attribute.
        /// </summary>
        private static void RegisterPlatformHandlers(ITypesProvider typesProvider, IContainer container)
        {
            Eto.Platform.Detect.Add<Zenranix.Modeler.Controls.Menus.Menu.IMenuHandler>(() => new Core.View.Windows.MenuHandler());
            Eto.Platform.Detect.Add<Zenranix.Modeler.Controls.Menus.ToggleMenuItem.IHandler>(() => new Core.View.Windows.ToggleMenuItemHandler());
            Eto.Platform.Detect.Add<Zenranix.Modeler.ExceptionHandling.PlatformExceptionHandler.IHandler>(() => new Core.View.Windows.ExceptionHandling.PlatformExceptionHandler());

            foreach (var type in typesProvider.GetTypes())
            {
                foreach (PlatformHandlerAttribute attribute in type.GetCustomAttributes(typeof(PlatformHandlerAttribute), false))
                {
                    attribute.Initialize(type, container);
                }
            }

            RegisterPlainWebBrowserHandler();
        }

        /// <summary>
        /// Where 002's WPF handler of the web browser does not load (under Mono), the stand-in platform's plain one.
        /// </summary>
        private static void RegisterPlainWebBrowserHandler()
        {
            if (!Eto.Platform.Detect.Supports<Zenranix.Modeler.Controls.WebBrowser.WebBrowser.IWebBrowserHandler>())
                Eto.Platform.Detect.Add<Zenranix.Modeler.Controls.WebBrowser.WebBrowser.IWebBrowserHandler>(() => new Eto.Wpf.Forms.PlainWebBrowserHandler());
        }

        /// <summary>
        /// The UI language the preferences chose (else the set-up's, else the default), before the first window shows a text.
        /// </summary>
        private static void InitUICulture()
        {
            Zenranix.Modeler.Internationalization.Localizations.SetTargetCulture(Zenranix.Modeler.Main.ModelerSettingsManager.GetUICultureInfo());
        }

        /// <summary>
        /// The colour tables, then the colour theme, then every [StylesInitializer] class's Init in
        /// priority order (the Styling classes of Theming, UIFramework and the WPF parts).
        /// The tables come first: Styling's colours are read while they are being mapped (ColorThemeCommon reads
        /// Styling.UseLegacyStyles), in the theme current then, which must be the one mapped first (Dark, as before
        /// a theme is set). The theme is the one the preferences' Work environment tab chose; Auto follows the
        /// system's, light where the platform cannot tell it.
        /// </summary>
        private static void InitStyles(ITypesProvider typesProvider)
        {
            StylesInitializer.InitColorScheme();
            ThemeManager.Init(Zenranix.Modeler.Main.ModelerSettingsManager.GetThemeName()
                ?? (Eto.Platform.Instance.Supports<SystemThemeDetector.IHandler>() ? new SystemThemeDetector().GetMatchingApplicationTheme() : Theme.Light));
            StylesInitializer.InitializeStyleTypes(typesProvider);
        }
    }
}
