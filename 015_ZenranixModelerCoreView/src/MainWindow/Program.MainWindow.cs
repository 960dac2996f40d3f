using System.Linq;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler
{
    /// <summary>
    /// The main-window half of the IDE's start (Zenranix.Modeler/src/Program.cs). It stands beside
    /// 015's MainWindow so that it comes into the build together with the main window's files.
    /// </summary>
    public static partial class Program
    {
        static partial void RunMainWindow(IContainer container, System.Windows.Application wpfApplication, Eto.Forms.Form splashScreen, ref bool mainWindowRan)
        {
            // ModelerGui's constructor runs ModelerCore.Init: storage, the plug-ins and the system module.
            container.Resolve<IModelerGui>();

            // Every constructor argument of the main window is a service of the container.
            var constructor = typeof(Core.View.MainWindow.MainWindow).GetConstructors().Single();
            var mainWindow = (Core.View.MainWindow.MainWindow)constructor.Invoke(
                constructor.GetParameters().Select(parameter => container.Resolve(parameter.ParameterType)).ToArray());
            // The window manager reports the window's bounds and icon, and tells when it is shown.
            var mainWindowManager = container.Resolve<IMainWindowManager>();
            mainWindowManager.Init(mainWindow);
            // The IDE's own extensions, before the window's Init: their new-app starting points are there when the
            // dashboard first asks for them (076's manager asks its providers once), and their menus, buttons and panes
            // are registered before the window builds its menu and dock.
            LoadIdeLevelExtensions(container);
            mainWindow.Init();
            mainWindow.Shown += (sender, args) => mainWindowManager.RaiseShown();
            mainWindow.Closed += (sender, args) => wpfApplication.Shutdown();

            splashScreen.Close();
            // The application's main form, which the IDE's dialogs (the About window among them) take as their owner.
            Eto.Forms.Application.Instance.MainForm = mainWindow;
            mainWindow.Show();

            // The app named on the command line: a project file, a Marketplace app or a Team Server app.
            container.Resolve<ProjectHandling.CommandLine.ICommandLineHandler>().HandleCommandLineOptions();

            mainWindowRan = true;
            wpfApplication.Run();
        }
    }
}
