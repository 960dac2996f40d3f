/*
 * Adds run, stop, configuration, log-level and debugger entries to the main menu strip. It also
 * adds a run split button and a stop button, and keeps their enabled state, caption, tooltip and
 * image in line with the open project, the active run mode, the local runtime and native packager
 * status, and the debugger connection. Init subscribes to project, run-mode, local-runner and
 * deployer events, and InitUI builds the controls; the refresh methods return early until those
 * controls exist. Every run action hands runProfileManager an active configuration, chosen by the
 * stored per-project ID with the first configuration as fallback. Deployment start and finish
 * handlers show notifications on the run button and send analytics events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment.CloudFoundry;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Menus;
using Zenranix.Modeler.Utility.NotificationWindows;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Deployment.Cloud;
using System.Drawing;
using DeploymentIdentifier = Zenranix.Modeler.Deployment.DeploymentIdentifier;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    internal partial class DeploymentGuiPlugin : GuiPluginBase
    {
        /// <summary>
        /// Services taken from the constructor and kept for the plugin's lifetime; Init subscribes
        /// to events on projectManager, runProfileManager, localRunner and both deployers.
        /// </summary>
        private readonly IDockControlManager dockControlManager;
        private readonly IRunProfileManager runProfileManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IModelerSettingsManager settingsManager;
        private readonly ProjectManager projectManager;
        private readonly ICloudFoundrySettingsGuiManager cloudFoundrySettingsGuiManager;
        private readonly INotificationWindowManager notificationWindowManager;
        private readonly ICloudFoundryDeployer cloudFoundryDeployer;
        private readonly ICloudDeployer cloudDeployer;
        private readonly ILocalRunner localRunner;
        private readonly IUrlOpener urlOpener;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IDebuggerUI debuggerUI;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IDebuggerController debuggerController;

        /// <summary>
        /// Images shared by all instances. runImage and runInCloudImage use the same icon, so the
        /// sandbox and Cloud Foundry modes differ on the button only by caption.
        /// </summary>
        private static readonly Image throbberImage = Theming.Icons.Throbber_Gif;
        private static readonly Image runImage = Theming.Icons.CloudRunSolid;
        private static readonly Image runLocallyImage = Theming.Icons.RunSolid;
        private static readonly Image runInCloudImage = Theming.Icons.CloudRunSolid;
        private static readonly Image stopImage = Theming.Icons.StopSolid;
        private static readonly Image stopAndRunImage = Theming.Icons.StopAndRunSolid;
        private static readonly Image blankImage = Theming.Icons.Blank;

        /// <summary>
        /// UpdateUI switches each button between its own enabled color and the one shared disabled
        /// color.
        /// </summary>
        private static readonly Color runButtonBackColorEnabled = Color.FromArgb(238, 238, 238);
        private static readonly Color stopButtonBackColorEnabled = Color.FromArgb(248, 248, 248);
        private static readonly Color buttonBackColorDisabled = Color.FromArgb(231, 231, 231);

        /// <summary>
        /// These icons appear only in notification windows, never on the toolbar buttons.
        /// </summary>
        private static readonly Image startingCloudIcon = Theming.Icons.CloudRunSolid_Double;
        private static readonly Image startingLocallyIcon = Theming.Icons.RunSolid_Double;
        private static readonly Image failureIcon = Theming.Icons.Critical_Double;
        private static readonly Image successIcon = Theming.Icons.Check_Double;

        /// <summary>
        /// Only stores dependencies. Event wiring waits for Init, and the controls do not exist
        /// until InitUI.
        /// </summary>
        public DeploymentGuiPlugin(IRunProfileManager runProfileManager, IDockControlManager dockControlManager, IGuiThreadExecutor guiThreadExecutor,
               IModelerSettingsManager settingsManager, ProjectManager projectManager, ICloudFoundrySettingsGuiManager cloudFoundrySettingsGuiManager,
               INotificationWindowManager notificationWindowManager, ICloudFoundryDeployer cloudFoundryDeployer, ICloudDeployer cloudDeployer, 
               ILocalRunner localRunner, IUrlOpener urlOpener, IAnalyticsEventManager analyticsEventManager, IDebuggerUI debuggerUI, 
               IMarketRestrictions marketRestrictions, IDebuggerController debuggerController)
        {
            this.dockControlManager = dockControlManager;
            this.runProfileManager = runProfileManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.settingsManager = settingsManager;
            this.projectManager = projectManager;
            this.cloudFoundrySettingsGuiManager = cloudFoundrySettingsGuiManager;
            this.notificationWindowManager = notificationWindowManager;
            this.cloudFoundryDeployer = cloudFoundryDeployer;
            this.cloudDeployer = cloudDeployer;
            this.localRunner = localRunner;
            this.urlOpener = urlOpener;
            this.analyticsEventManager = analyticsEventManager;
            this.debuggerUI = debuggerUI;
            this.marketRestrictions = marketRestrictions;
            this.debuggerController = debuggerController;
        }

        /// <summary>
        /// Events may fire before InitUI has built the controls; UpdateUI and
        /// UpdateLocalRunConfigurations check for null controls, so such early calls do nothing.
        /// </summary>
        public override void Init()
        {
            projectManager.ProjectOpened += OnProjectManagerOnProjectOpened;
            projectManager.ProjectClosed += OnProjectManagerOnProjectClosed;
            projectManager.ProjectStructureChanged += UpdateLocalRunConfigurations;
            // Only an edited document that is IProjectSettings rebuilds the configuration submenu;
            // other document edits are ignored.
            projectManager.ProjectDocumentContentsChanged += delegate (DocumentContentsChangedEventArgs args)
            {
                if (args.Document is IProjectSettings)
                {
                    UpdateLocalRunConfigurations();
                }
            };
            // UpdateUI is passed through guiThreadExecutor here, while the local runner and
            // deployer handlers below call it directly.
            runProfileManager.RunModeChanged += delegate
            {
                guiThreadExecutor.Execute(this.UpdateUI);
            };
            // All runtime and packager events end in UpdateUI, which reads the current statuses
            // itself. That is why the three packager events can share one parameterless handler.
            this.localRunner.RuntimeLaunching += this.OnRuntimeLaunching;
            this.localRunner.RuntimeStarted += this.OnRuntimeStarted;
            this.localRunner.RuntimeStartFailed += this.OnRuntimeStartFailed;
            this.localRunner.RuntimeStopped += this.OnRuntimeStopped;
            this.localRunner.NativePackagerLaunching += this.OnNativePackagerStatusChange;
            this.localRunner.NativePackagerStarted += this.OnNativePackagerStatusChange;
            this.localRunner.NativePackagerStopped += this.OnNativePackagerStatusChange;
            // The sandbox cloud deployer and the Cloud Foundry deployer have separate handlers
            // because their results differ in type and are reported under different run modes.
            cloudDeployer.DeploymentStarted += OnCloudDeploymentStarted;
            cloudDeployer.DeploymentFinished += OnCloudDeploymentFinished;
            
            cloudFoundryDeployer.DeploymentStarted += OnCloudFoundryDeploymentStarted;
            cloudFoundryDeployer.DeploymentFinished += OnCloudFoundryDeploymentFinished;
        }
        /// <summary>
        /// Opening and closing refresh the same way: UpdateUI reads projectManager.Project to
        /// enable or disable items, and UpdateLocalRunConfigurations rebuilds or empties the
        /// configuration submenu.
        /// </summary>
        private void OnProjectManagerOnProjectOpened(IProject project, bool isNewProject)
        {
            UpdateUI();
            UpdateLocalRunConfigurations();
        }

        private void OnProjectManagerOnProjectClosed(IProject project, bool isNewProject)
        {
            UpdateUI();
            UpdateLocalRunConfigurations();
        }

        /// <summary>
        /// The throbber is set directly and not through UpdateUI. It stays until the finish handler
        /// calls UpdateUI, which picks the image again from the active run mode.
        /// </summary>
        private void OnCloudFoundryDeploymentStarted(DeploymentIdentifier deploymentIdentifier)
        {
            runButton.Image = throbberImage;
            ShowStartingNotification("Your app is being deployed to Cloud Foundry. You will be notified once deployment is finished.", startingCloudIcon);

            analyticsEventManager.SendEvent(
                () => DeploymentStartAnalyticsEvent.ForCloudFoundry(deploymentIdentifier));
        }

        /// <summary>
        /// UpdateUI runs first so the throbber put in place by the start handler is replaced. The
        /// success notice passes 8 as its timeout, while failures pass 0 and stay open; the error
        /// text comes after a blank line.
        /// </summary>
        private void OnCloudFoundryDeploymentFinished(CloudFoundryDeploymentResult result)
        {
            UpdateUI();
            if (result.Successful)
            {
                notificationWindowManager.ShowNotification(runButton, "Deployment to Cloud Foundry completed successfully.", successIcon, "", null, 8);
                analyticsEventManager.SendEvent(() => DeploymentCompletedAnalyticsEvent.ForSuccess(ProjectRunMode.CloudFoundry, result.DeploymentIdentifier));
            }
            else
            {
                notificationWindowManager.ShowNotification(runButton, "Deployment to Cloud Foundry failed: " + System.Environment.NewLine + System.Environment.NewLine + result.ErrorMessage, failureIcon, "", null, 0);
                analyticsEventManager.SendEvent(() => DeploymentCompletedAnalyticsEvent.ForFailure(ProjectRunMode.CloudFoundry, result.ErrorMessage, result.DeploymentIdentifier));
            }
        }

        /// <summary>
        /// InitMenuStrip must run before UpdateUI because UpdateUI dereferences the menu item
        /// fields it assigns, and InitRunStopButtons assigns runButton, the field UpdateUI checks
        /// before doing anything.
        /// </summary>
        public override void InitUI(MenuStrip menuStrip)
        {
            InitMenuStrip(menuStrip);
            InitRunStopButtons(menuStrip);
           
            UpdateUI();
        }

        /// <summary>
        /// Groups are added in order local, sandbox, Cloud Foundry, debugger, each after an
        /// EnsureSeparator call, then appended in one AddRange. When CloudFoundryDisabled is set,
        /// runOnCloudFoundryMenuItem and editCloudFoundrySettingsMenuItem stay null, so UpdateUI
        /// tests the same flag before touching them.
        /// </summary>
        private void InitMenuStrip(ToolStrip menuStrip)
        {
            ToolStripMenuItem runMenu = Zenranix.Modeler.Utility.Menus.MenuUtil.GetMenuWithPath(menuStrip, "Run");
            List<ToolStripItem> menuItems = new List<ToolStripItem>();
            AddLocalMenuItems(menuItems);
            AddSandboxMenuItems(menuItems);
            if (!marketRestrictions.CloudFoundryDisabled)
            {
                AddCloudFoundryMenuItems(menuItems);
            }
            AddDebuggerMenuItem(menuItems);
            runMenu.DropDownItems.AddRange(menuItems.ToArray());
        }

        

        /// <summary>
        /// The buttons go right after whichever of "helpMenu" or "devMenu" has the higher index.
        /// For example, with helpMenu at 5 and no devMenu (IndexOfKey gives -1), the run button
        /// goes to 6 and btnStop to 7.
        /// </summary>
        private void InitRunStopButtons(MenuStrip menuStrip)
        {
            int helpMenuIndex = menuStrip.Items.IndexOfKey("helpMenu");
            int devMenuIndex = menuStrip.Items.IndexOfKey("devMenu");
            int index = Math.Max(helpMenuIndex, devMenuIndex) + 1;
            this.runButton = this.CreateRunButton();
            menuStrip.Items.Insert(index++, this.runButton);
            this.btnStop = new ToolStripButton("Stop (Shift+F5)", stopImage, mnuStop_Click)
            {
                Name = "btnStop",
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                Padding = new Padding(10),
                Margin = new Padding(0)
            };
            menuStrip.Items.Insert(index, btnStop);

            // Centering is recomputed on resize and on run mode changes, because a mode change
            // alters the run button's caption and so its width.
            menuStrip.Resize += (sender, args) => { this.CenterButtonsOnMenuStrip(menuStrip);}; 
            this.runProfileManager.RunModeChanged += (mode) => { this.CenterButtonsOnMenuStrip(menuStrip);};
            this.CenterButtonsOnMenuStrip(menuStrip);
        }

        /// <summary>
        /// Clicking the main part of the split button runs in the current mode, and each dropdown
        /// item sets its own mode first. The Cloud Foundry item is always created, so its Text can
        /// serve as the caption in UpdateRunSplitItems even when it is not added.
        /// </summary>
        private ToolStripItem CreateRunButton()
        {

            ToolStripSplitButton runSplitButton = new ToolStripSplitButton("Run Locally")
            {
                DropDownButtonWidth = 30,
                ToolTipText = "Run Locally (F5)"
            };
            runSplitButton.ButtonClick += this.RunButtonButtonClick;
            this.runInSandboxSplitButtonItem = new ToolStripMenuItem("Run", runImage, RunInSandbox)
            {
                Name = "runInSandboxItem"
            };
            this.runLocallySplitButtonItem = new ToolStripMenuItem("Run Locally", runLocallyImage, RunLocally)
            {
                Name = "runLocallyItem",
            };
            this.runOnCloudFoundrySplitButtonItem = new ToolStripMenuItem("Run on Cloud Foundry", runInCloudImage, RunOnCloudFoundry)
            {
                Name = "runOnCloudFoundryItem",
            };

            runSplitButton.DropDownItems.Add(this.runLocallySplitButtonItem);
            runSplitButton.DropDownItems.Add(this.runInSandboxSplitButtonItem);
            if (!marketRestrictions.CloudFoundryDisabled)
            {
                runSplitButton.DropDownItems.Add(this.runOnCloudFoundrySplitButtonItem);
            }
            runSplitButton.BackColor = runButtonBackColorEnabled;
            runSplitButton.BackgroundImage = blankImage;
            runSplitButton.BackgroundImageLayout = ImageLayout.None;
            runSplitButton.Name = "runSplitButton";
            runSplitButton.Padding = new Padding(0, 10, 20, 10);
            return runSplitButton;
        }

        /// <summary>
        /// Until InitRunStopButtons has set runButton this returns without effect; after that it
        /// assumes every field built by InitMenuStrip is set. isSandbox is false whenever no
        /// project is loaded.
        /// </summary>
        private void UpdateUI()
        {
            if (this.runButton == null)
            {
                return;
            }
            bool projectLoaded = projectManager.Project != null;
            bool isSandbox = projectLoaded && runProfileManager.IsSandbox;
            

            this.runButton.Enabled = projectLoaded;
            this.runButton.BackColor = projectLoaded ? runButtonBackColorEnabled : buttonBackColorDisabled;

            this.UpdateRunSplitItems(projectLoaded, isSandbox);

            // The sandbox menu item needs both a loaded project and runProfileManager.IsSandbox.
            this.runInSandboxMenuItem.Enabled = isSandbox;

            this.runLocallyMenuItem.Enabled = projectLoaded;

            if (!marketRestrictions.CloudFoundryDisabled)
            {
                this.runOnCloudFoundryMenuItem.Enabled = projectLoaded;
                editCloudFoundrySettingsMenuItem.Enabled = projectLoaded;
            }
            
            // Stop stays enabled in every state except Stopped, including Launched and Starting,
            // so a launch can be aborted.
            this.stopItem.Enabled = this.btnStop.Enabled = this.localRunner.RuntimeStatus != ServiceStatus.Stopped;
            // The stop button's background follows its Enabled value as just computed.
            this.btnStop.BackColor = this.btnStop.Enabled ? stopButtonBackColorEnabled : buttonBackColorDisabled;
            this.configurationsItem.Enabled = projectLoaded;
            this.defaultLogLevelItem.Enabled = projectLoaded;
            // While a project is loaded exactly one of Connect and Disconnect is enabled; with no
            // project both are disabled. OnDebuggerConnectionChanged applies the same rule.
            this.mnuConnectDebugger.Enabled = projectLoaded && !this.debuggerUI.IsConnected;
            this.mnuDisconnectDebugger.Enabled = projectLoaded && this.debuggerUI.IsConnected;
        }

        /// <summary>
        /// Caption and image come from ActiveRunMode; a mode outside the three cases leaves the
        /// button as it was. The Cloud Foundry item stays hidden until its settings are complete,
        /// and its Enabled value follows project state separately.
        /// </summary>
        private void UpdateRunSplitItems(bool projectItemsEnabled, bool sandboxEnabled)
        {
            switch (runProfileManager.ActiveRunMode)
            {
                case ProjectRunMode.Sandbox:
                    UpdateRunButtonAppearance(runInSandboxSplitButtonItem.Text, runImage);
                break;
                case ProjectRunMode.CloudFoundry:
                    UpdateRunButtonAppearance(runOnCloudFoundrySplitButtonItem.Text, runInCloudImage);
                break;
                case ProjectRunMode.Local:
                    // Only local mode gets a status-dependent image and the F5 hint in its
                    // tooltip.
                    UpdateRunButtonAppearanceForLocalRun(runLocallySplitButtonItem.Text);
                break;
            }

            this.runInSandboxSplitButtonItem.Enabled = sandboxEnabled;
            if (!marketRestrictions.CloudFoundryDisabled)
            {
                this.runOnCloudFoundrySplitButtonItem.Visible = cloudFoundrySettingsGuiManager.IsSettingsComplete();
                this.runOnCloudFoundrySplitButtonItem.Enabled = projectItemsEnabled;
            }
        }

        /// <summary>
        /// Example: a stopped runtime with an idle packager shows runLocallyImage, and a started
        /// runtime with an idle packager shows stopAndRunImage.
        /// </summary>
        private void UpdateRunButtonAppearanceForLocalRun(string caption)
        {
            Image image = runLocallyImage;
            // The throbber appears while the runtime is starting, or while the native
            // packager is starting. This is checked before Started, so a running runtime with a
            // starting packager still shows the throbber.
            if (localRunner.RuntimeStatus == ServiceStatus.Starting || localRunner.NativePackagerStatus == ServiceStatus.Starting)
            {
                image = throbberImage;
            }
            else if (localRunner.RuntimeStatus == ServiceStatus.Started)
            {
                image = stopAndRunImage;
            }

            UpdateRunButtonAppearance(caption, image, "F5");
        }

        /// <summary>
        /// With caption "Run Locally" and shortcut "F5" the tooltip becomes "Run Locally (F5)";
        /// with the default empty shortcut it is the caption alone.
        /// </summary>
        private void UpdateRunButtonAppearance(string caption, Image image, string shortcutKeyText = "")
        {
            this.runButton.Text = caption;
            this.runButton.ToolTipText = shortcutKeyText == string.Empty ? caption : caption + " (" + shortcutKeyText + ")";
            runButton.Image = image;
        }

        /// <summary>
        /// Assigned while InitUI builds the controls and null before then.
        /// </summary>
        private ToolStripMenuItem runInSandboxSplitButtonItem;
        private ToolStripMenuItem runOnCloudFoundrySplitButtonItem;
        private ToolStripMenuItem runLocallySplitButtonItem;
        private ToolStripMenuItem runLocallyMenuItem;
        private ToolStripMenuItem runInSandboxMenuItem;
        private ToolStripMenuItem runOnCloudFoundryMenuItem;
        private ToolStripItem runButton;

        private ToolStripMenuItem stopItem;
        private ToolStripMenuItem configurationsItem;
        private ToolStripMenuItem defaultLogLevelItem;
        private ToolStripMenuItem mnuConnectDebugger;
        private ToolStripMenuItem mnuDisconnectDebugger;
        private ToolStripMenuItem editCloudFoundrySettingsMenuItem;
        private ToolStripMenuItem mnuStepInto;
        private ToolStripMenuItem mnuStepOver;
        private ToolStripMenuItem mnuStepOut;
        private ToolStripMenuItem mnuContinue;
        private ToolStripButton btnStop;

        /// <summary>
        /// The F5 shortcut on runLocallyMenuItem always switches to local mode and runs, while the
        /// split button runs whatever mode is active. Stop uses Shift+F5, matching the stop
        /// button's text.
        /// </summary>
        private void AddLocalMenuItems(IList<ToolStripItem> items)
        {
            items.EnsureSeparator();

            this.runLocallyMenuItem = new ToolStripMenuItem("Run &Locally", null, RunLocally)
            {
                ShortcutKeys = Keys.F5
            };
            items.Add(this.runLocallyMenuItem);

            // The Stop menu item and btnStop both go through StopAndRegisterEvent, so the stop is
            // recorded either way.
            this.stopItem = new ToolStripMenuItem("&Stop", null, (s, e) => { StopAndRegisterEvent(); }) { ShortcutKeys = Keys.F5 | Keys.Shift };
            items.Add(this.stopItem);

            // Created empty; UpdateLocalRunConfigurations fills and refills its submenu.
            this.configurationsItem = new ToolStripMenuItem("&Configuration");
            items.Add(this.configurationsItem);

            this.defaultLogLevelItem = CreateDefaultLogLevelMenuItem();
            items.Add(this.defaultLogLevelItem);
        }

        

        private void AddSandboxMenuItems(IList<ToolStripItem> items)
        {
            // UpdateUI enables this item only in sandbox mode with a project loaded.
            this.runInSandboxMenuItem = new ToolStripMenuItem("&Run", null, RunInSandbox);
            items.EnsureSeparator();
            items.Add(this.runInSandboxMenuItem);
        }

        private void AddCloudFoundryMenuItems(IList<ToolStripItem> items)
        {
            this.runOnCloudFoundryMenuItem = new ToolStripMenuItem("Run on Cloud Foundry", null, RunOnCloudFoundry);
            // After the settings editor returns, UpdateUI runs so the split button's Cloud Foundry
            // item appears as soon as the settings are complete.
            this.editCloudFoundrySettingsMenuItem = new ToolStripMenuItem("Edit Cloud Foundry Settings", null, delegate
            {
                cloudFoundrySettingsGuiManager.EditSettings();
                UpdateUI();
            });
            items.EnsureSeparator();
            items.Add(this.runOnCloudFoundryMenuItem);
            items.Add(this.editCloudFoundrySettingsMenuItem);
        }

        private void AddDebuggerMenuItem(IList<ToolStripItem> items)
        {
            items.EnsureSeparator();
            var debugMenu = new ToolStripMenuItem("&Debug", null);
            AddDebuggerSubMenuItems(debugMenu.DropDownItems);
            items.Add(debugMenu);

            // Subscribed here so the step and continue items follow the selected paused microflow.
            debuggerUI.OnSelectedPausedMicroflowChanged += OnSelectedPausedMicroflowChanged;
        }

        /// <summary>
        /// The step and continue items start disabled and become enabled only through
        /// OnSelectedPausedMicroflowChanged; their shortcuts are Alt with F5 to F8.
        /// </summary>
        private void AddDebuggerSubMenuItems(ToolStripItemCollection debugMenuItemCollection)
        {
            var debugMenuItems = new List<ToolStripItem>();

            this.mnuConnectDebugger = new ToolStripMenuItem("Connect &Debugger…", null, delegate
            {
                this.debuggerUI.Connect();
            });
            debugMenuItems.Add(mnuConnectDebugger);

            this.mnuDisconnectDebugger = new ToolStripMenuItem("Disconnect D&ebugger", null, delegate
            {
                this.debuggerUI.StopDebugging();
            });
            debugMenuItems.Add(mnuDisconnectDebugger);

            // Connection changes re-enable Connect and Disconnect through
            // OnDebuggerConnectionChanged, not through UpdateUI.
            dockControlManager.DebuggerConnectionChanged += OnDebuggerConnectionChanged;

            debugMenuItems.EnsureSeparator();
            this.mnuStepInto = new ToolStripMenuItem("Step Into", null, delegate
            {
                this.debuggerUI.ExecuteCommand(DebuggerCommand.StepInto);
            }) { ShortcutKeys = Keys.F5 | Keys.Alt, Enabled = false };
            debugMenuItems.Add(mnuStepInto);

            this.mnuStepOver = new ToolStripMenuItem("Step Over", null, delegate
            {
                this.debuggerUI.ExecuteCommand(DebuggerCommand.StepOver);
            }) { ShortcutKeys = Keys.F6 | Keys.Alt, Enabled = false };
            debugMenuItems.Add(mnuStepOver);

            this.mnuStepOut = new ToolStripMenuItem("Step Out", null, delegate
            {
                this.debuggerUI.ExecuteCommand(DebuggerCommand.StepOut);
            }) { ShortcutKeys = Keys.F7 | Keys.Alt, Enabled = false };
            debugMenuItems.Add(mnuStepOut);

            this.mnuContinue = new ToolStripMenuItem("Continue", null, delegate
            {
                this.debuggerUI.ExecuteCommand(DebuggerCommand.Continue);
            }) { ShortcutKeys = Keys.F8 | Keys.Alt, Enabled = false };
            debugMenuItems.Add(mnuContinue);

            debugMenuItemCollection.AddRange(debugMenuItems.ToArray());
        }

        private void OnSelectedPausedMicroflowChanged(PausedMicroflow microflow)
        {
            // All four commands share one condition: a non-null paused microflow enables them,
            // null disables them.
            this.mnuStepInto.Enabled = this.mnuStepOver.Enabled = this.mnuStepOut.Enabled = this.mnuContinue.Enabled = microflow != null;
        }

        private void OnDebuggerConnectionChanged()
        {
            // Applies the same Connect/Disconnect rule as UpdateUI, run through guiThreadExecutor.
            guiThreadExecutor.Execute((() =>
            {
                this.mnuConnectDebugger.Enabled = (projectManager.Project != null) && !debuggerUI.IsConnected;
                this.mnuDisconnectDebugger.Enabled = (projectManager.Project != null) && debuggerUI.IsConnected;
            }));
        }

        /// <summary>
        /// One item per LogLevel value. Each Click unchecks every other item and checks the clicked
        /// one, so the set acts like radio buttons. Checking an item fires the CheckedChanged
        /// handler from CreateLogLevelMenuItem, which stores the level.
        /// </summary>
        private ToolStripMenuItem CreateDefaultLogLevelMenuItem()
        {
            var logLevelItems = EnumUtil.GetValues<LogLevel>().Select(CreateLogLevelMenuItem).ToList();

            foreach (var logLevelItem in logLevelItems)
            {
                logLevelItem.Click += delegate (object s, EventArgs e)
                {
                    foreach (var lvl in logLevelItems)
                    {
                        lvl.Checked = (s == lvl);
                    }
                };
            }

            var defaultLogLevel = new ToolStripMenuItem("Default &Log Level");

            defaultLogLevel.DropDownItems.AddRange(logLevelItems.ToArray());

            return defaultLogLevel;
        }

        private ToolStripMenuItem CreateLogLevelMenuItem(LogLevel logLevel)
        {
            // The leading '&' makes the level name's first letter the mnemonic, and the item
            // starts checked if it matches localRunner's current AutoSubscribeLogLevel.
            var item = new ToolStripMenuItem(string.Format("&{0}", logLevel)) {Checked = logLevel == localRunner.AutoSubscribeLogLevel};

            // Unchecking does nothing; only the newly checked item writes AutoSubscribeLogLevel,
            // so the value changes once per selection.
            item.CheckedChanged += delegate
            {
                if (item.Checked)
                {
                    localRunner.AutoSubscribeLogLevel = logLevel;
                }
            };

            return item;
        }

        /// <summary>
        /// Clears the submenu before the project check, so with no project it is left empty.
        /// Configurations are listed in sorted order, and the active one is checked.
        /// </summary>
        private void UpdateLocalRunConfigurations()
        {
            if (this.configurationsItem == null)
            {
                return;
            }
            this.configurationsItem.DropDownItems.Clear();

            IProject project = projectManager.Project;

            if (project == null)
            {
                return;
            }

            IConfiguration activeConfig = this.GetActiveConfiguration(project);

            foreach (IConfiguration configuration in project.Settings.ConfigurationSettings.ConfigurationsSorted)
            {
                var configItem = new ToolStripMenuItem();
                configItem.Text = configuration.Name;
                configItem.Tag = configuration;
                configItem.Click += this.mnuConfiguration_Click;
                this.configurationsItem.DropDownItems.Add(configItem);

                if (activeConfig.ID == configuration.ID)
                {
                    configItem.Checked = true;
                }
            }

            // The resolved configuration is written back. For example, if the stored ID matches
            // nothing, the first entry of the unsorted Configurations list becomes active and is
            // the one checked.
            project.Settings.ConfigurationSettings.ActiveConfiguration = activeConfig;
        }

        /// <summary>
        /// Checks only the clicked item, stores its configuration ID under the project's file path,
        /// then raises a structure change on that project.
        /// </summary>
        private void mnuConfiguration_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem childItem in this.configurationsItem.DropDownItems.Cast<ToolStripMenuItem>())
            {
                childItem.Checked = sender == childItem;
            }

            // The Tag was set in UpdateLocalRunConfigurations and is cast to the concrete
            // Configuration type here.
            Configuration c = (Configuration)((ToolStripMenuItem)sender).Tag;
            
            if (c != null)
            {
                this.settingsManager.Settings.SetActiveConfigurationID(c.GetProject().FilePath, c.ID.ToString());
                c.GetProject().RaiseStructureChanged();
            }
        }

        /// <summary>
        /// Matches IDs by comparing ID.ToString() with the stored string. If none matches it falls
        /// back to the first configuration, and if the list is empty it returns null.
        /// </summary>
        private IConfiguration GetActiveConfiguration(IProject project)
        {
            IList<IConfiguration> configurations = project.Settings.ConfigurationSettings.Configurations;
            string activeConfigurationID = this.settingsManager.Settings.GetActiveConfigurationID(project.FilePath);

            return configurations.FirstOrDefault(c => c.ID.ToString() == activeConfigurationID) ?? configurations.FirstOrDefault();
        }

        /// <summary>
        /// Only launching shows a notification, and it stays open. Started, stopped and failed only
        /// refresh the button state; the failure reason is not shown.
        /// </summary>
        private void OnRuntimeLaunching()
        {
            this.UpdateUI();
            ShowStartingNotification("Your app is starting in the background. You will be notified once you can view it.", startingLocallyIcon);
        }

        private void OnRuntimeStarted()
        {
            this.UpdateUI();
        }

        private void OnRuntimeStopped()
        {
            this.UpdateUI();
        }

        private void OnRuntimeStartFailed(string reason)
        {
            this.UpdateUI();
        }

        private void OnNativePackagerStatusChange()
        {
            this.UpdateUI();
        }

        /// <summary>
        /// The sandbox counterpart of OnCloudFoundryDeploymentStarted; its analytics event is
        /// recorded as Sandbox.
        /// </summary>
        private void OnCloudDeploymentStarted(DeploymentIdentifier deploymentIdentifier)
        {
            runButton.Image = throbberImage;
            ShowStartingNotification("Your app is being deployed to the cloud. You will be notified once the app is up and running.", startingCloudIcon);

            analyticsEventManager.SendEvent(
                () => DeploymentStartAnalyticsEvent.ForSandbox(deploymentIdentifier));
        }

        private void ShowStartingNotification(string message, Image icon)
        {
            // A timeout of 0 keeps the notification open until it is dismissed.
            notificationWindowManager.ShowNotification(runButton, new Notification(message, icon, 0, "", null));
        }

        /// <summary>
        /// Failure notices also pass a timeout of 0. The link text and action are optional.
        /// </summary>
        private void ShowFailureNotification(string message, string linkMessage = "", Action linkAction = null)
        {
            notificationWindowManager.ShowNotification(runButton, message, failureIcon, linkMessage, linkAction, 0);
        }

        /// <summary>
        /// A sandbox success shows no notification here, unlike Cloud Foundry. A failure always
        /// carries a link: the result's own link when both its text and URL are non-empty,
        /// otherwise a link that opens the cloud portal.
        /// </summary>
        private void OnCloudDeploymentFinished(CloudDeploymentResult result)
        {
            UpdateUI();
            if (result.Successful)
            {
                analyticsEventManager.SendEvent(
                    () => DeploymentCompletedAnalyticsEvent.ForSuccess(ProjectRunMode.Sandbox, result.DeploymentIdentifier));
            }
            else
            {
                analyticsEventManager.SendEvent(
                    () => DeploymentCompletedAnalyticsEvent.ForFailure(ProjectRunMode.Sandbox, result.Message, result.DeploymentIdentifier));

                if (!string.IsNullOrEmpty(result.LinkText) && !string.IsNullOrEmpty(result.LinkUrl))
                {
                    ShowFailureNotification(result.Message, result.LinkText, () => urlOpener.OpenUrl(result.LinkUrl));

                }
                else
                {
                    ShowFailureNotification(result.Message, "Visit the Developer Portal to see the status of your app", cloudDeployer.OpenCloudPortal);
                }
            }
        }

        /// <summary>
        /// Evaluated each time a run starts; it is null when no project is open, and that null is
        /// passed on to RunProject.
        /// </summary>
        private IConfiguration ActiveConfiguration => projectManager.Project == null ? null : GetActiveConfiguration(projectManager.Project);

        /// <summary>
        /// Runs in the current ActiveRunMode without changing it.
        /// </summary>
        private void RunButtonButtonClick(object sender, EventArgs e)
        {
            runProfileManager.RunProject(ActiveConfiguration);
        }

        private void RunInSandbox(object sender, EventArgs e)
        {
            runProfileManager.ActiveRunMode = ProjectRunMode.Sandbox;
            runProfileManager.RunProject(ActiveConfiguration);
        }

        /// <summary>
        /// If EnsureSettingsComplete returns false, neither the mode nor a run is started.
        /// </summary>
        private void RunOnCloudFoundry(object sender, EventArgs e)
        {
            if (!cloudFoundrySettingsGuiManager.EnsureSettingsComplete())
            {
                return;
            }
            runProfileManager.ActiveRunMode = ProjectRunMode.CloudFoundry;
            runProfileManager.RunProject(ActiveConfiguration);

        }

        /// <summary>
        /// The mode is set before RunProject, so the run and the split button's later appearance
        /// both use the local mode.
        /// </summary>
        private void RunLocally(object sender, EventArgs e)
        {
            runProfileManager.ActiveRunMode = ProjectRunMode.Local;
            runProfileManager.RunProject(ActiveConfiguration);
        }

        /// <summary>
        /// Sets the run button's left margin so the midpoint of the stop button sits at the strip's
        /// center. Example: width 1400, last item ending at 400, run button 120, stop 40:
        /// 700-400-120-20 = 160. A negative result is clamped to 0. Single needs exactly one item
        /// named "helpMenu".
        /// </summary>
        private void CenterButtonsOnMenuStrip(ToolStrip menuStrip)
        {
            var items = menuStrip.Items.Cast<ToolStripItem>().ToList();

            var helpMenuItem = items.Single(item => item.Name == "helpMenu");

            var lastItemBeforeButtons = items.FirstOrDefault(item => item.Name == "devMenu") ?? helpMenuItem;
            int rightSideLastItemBeforeButtons = lastItemBeforeButtons.Bounds.X + lastItemBeforeButtons.Bounds.Width;

            int buttonsMargin = (menuStrip.Width / 2) - (rightSideLastItemBeforeButtons) - this.runButton.Width - (this.btnStop.Width / 2);

            this.runButton.Margin = new Padding(Math.Max(buttonsMargin, 0), 0, 0, 0);
        }

        private void mnuStop_Click(object sender, EventArgs e)
        {
            StopAndRegisterEvent();
        }

        /// <summary>
        /// The result of Stop is recorded in analytics whether it succeeded or not.
        /// </summary>
        private void StopAndRegisterEvent()
        {
            bool success = this.localRunner.Stop();

            analyticsEventManager.SendEvent(()=> new StopAppAnalyticsEvent(success));
        }
    }
}
