/*
 * Builds and packages a native app alongside the local runtime, but only when EnableNativeOption
 * was specified. When the runtime starts, a progress process runs two ordered steps: it exports
 * from the project page named NativeHomePage, then runs the packager and waits for it to finish. A
 * runtime log line announcing updated pages triggers a fresh export and a packager start that is
 * not waited on. Stopping the runtime stops the packager. Packager success or crash shows a
 * notification anchored to the View button of the menu strip captured in InitUI.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    [Service]
    internal class NativeDeploymentPlugin : GuiPluginBase
    {
        private readonly ILocalRunner localRunner;
        private readonly INativeAppExporter nativeAppExporter;
        private readonly IRNPackager rnPackager;
        private readonly IProjectManager projectManager;
        private readonly IProcessFactory processFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly INotificationWindowManager notificationWindowManager;
        /// <summary>
        /// Read once in the constructor. When false, Init returns before subscribing anything, so
        /// no runtime or packager event reaches this plugin.
        /// </summary>
        private readonly bool isEnabled;
        private MenuStrip menuStrip;

        public NativeDeploymentPlugin
        (
            ILocalRunner localRunner,
            INativeAppExporter nativeAppExporter,
            IRNPackager rnPackager,
            IOptionProvider optionProvider,
            IProjectManager projectManager,
            IProcessFactory processFactory,
            IGuiThreadExecutor guiThreadExecutor,
            INotificationWindowManager notificationWindowManager
        )
        {
            this.localRunner = localRunner;
            this.nativeAppExporter = nativeAppExporter;
            this.rnPackager = rnPackager;
            this.projectManager = projectManager;
            this.processFactory = processFactory;
            this.guiThreadExecutor = guiThreadExecutor;
            this.notificationWindowManager = notificationWindowManager;
            isEnabled = optionProvider.Options.IsOptionSpecified<EnableNativeOption>();
        }

        public override void Init()
        {
            if (!isEnabled)
            {
                return;
            }

            localRunner.RuntimeStarted += OnRuntimeStarted;
            // The packager is stopped whenever the runtime stops, including a packaging run
            // started by a model update.
            localRunner.RuntimeStopped += () => { rnPackager.Stop(); };
            localRunner.RuntimeController.LogLineReceived += DetectModelUpdate;

            // ShowNotification hands the display to the GUI thread executor.
            rnPackager.PackagingCompleted += () => { ShowNotification("Native compilation succeeded!", Icons.Check); };
            rnPackager.PackagerCrashed +=
                (string errorDescription) =>
                    {
                        ShowNotification(string.Format("Packager failed with error:\n{0}", errorDescription), Icons.Critical);
                    };
        }

        public override void InitUI(MenuStrip topMenuStrip)
        {
            menuStrip = topMenuStrip;
            base.InitUI(menuStrip);
        }

        private void OnRuntimeStarted()
        {
            // Steps run in order, so the export is built before compiling starts, and Wait holds
            // the second step until the packager task ends. A DeploymentException from Export,
            // such as the missing entry page, arrives wrapped in a ProgressException and becomes
            // an error dialog. Other failures are not caught here.
            IProcess process = processFactory.CreateWithExceptionHandling("Deploying native app", true);
            process.AddStep("Exporting the native app...", false, _ => Export());
            process.AddStep("Compiling the native app...", false, _ => rnPackager.Start().Wait());

            try
            {
                ProgressUtil.Run(process);
            }
            catch (ProgressException e) when (e.InnerException is DeploymentException details)
            {
                Dialogs.Error(details.Message, details.Details);
            }
        }

        private void DetectModelUpdate(LogLine logLine)
        {
            // The message is matched exactly after trimming. Start is not waited on here, so the
            // handler returns while packaging runs, and the result is reported only through the
            // packager events.
            if (logLine.Message.Trim() == "Updated pages according to new application model.")
            {
                Export();
                rnPackager.Start();
            }
        }

        private void Export()
        {
            // Null when no project is open or no page has that name. SingleOrDefault throws if
            // several pages share the name.
            Page entryPage = projectManager.Project?.GetDocuments<Page>(false).SingleOrDefault(p => p.Name == "NativeHomePage");
            if (entryPage == null)
            {
                throw new DeploymentException("Could not find an entry page to the native app. It must be called 'NativeHomePage'.", "");
            }

            nativeAppExporter.Build(entryPage);
        }
        
        private void ShowNotification(string message, System.Drawing.Image image)
        {
            // Needs InitUI to have run first. First throws if the top menu has no split button
            // captioned View.
            ToolStripSplitButton viewButton = menuStrip.Items.OfType<ToolStripSplitButton>().First(m => m.Text == "View"); 
            guiThreadExecutor.Execute(() => { notificationWindowManager.ShowNotification(viewButton, message, "", null, image); });
        }
    }
}
