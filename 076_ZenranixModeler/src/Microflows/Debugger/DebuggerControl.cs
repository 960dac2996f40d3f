/*
 * Provides a dockable microflow debugger panel. It connects to a local or remote runtime through
 * the injected debugger controller, lists paused microflows in a grid, and sends step or continue
 * commands for the selected entry. Controller events are marshalled through the GUI thread
 * executor before they touch any control. Each connection attempt first sets the Connecting state
 * and then runs in the background, falling back to Disconnected if it fails. Selecting a row in
 * the grid focuses the editor on that entry, enables the command buttons and raises
 * ActivePausedMicroflowChanged. Init must run after construction, because it wires the grid and
 * the local runner events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Security;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Resources;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Theming;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Microflows.Debugger
{
	internal class DebuggerControl : ModelerDockControl, IDebuggerControl
	{
		/// <summary>
		/// Maps each stepping button to its command, so one click handler serves all four buttons
		/// and the key set can enable or disable them together.
		/// </summary>
		private readonly Dictionary<ToolStripButton, DebuggerCommand> commandButtons;
		private readonly IDebuggerController controller;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IApplicationManager applicationManager;
		private readonly IDocumentManager documentManager;
		private readonly ILocalRunner localRunner;
		private readonly IModelerVersionProvider modelerVersionProvider;

		private IContainer components;
		private Grid pausedMicroflowsGrid;
		private ToolStripEx toolStrip;
		private ToolStripButton btnStepInto;
		private ToolStripButton btnStepOver;
		private ToolStripButton btnStepOut;
		private ToolStripButton btnContinue;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton btnConnect;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton btnExecuteCurrentDocument;

		readonly ILogger logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// One dialog instance is reused for every Connect call, and its ConnectTo, Url and
		/// Password values are read after it closes.
		/// </summary>
		readonly ConnectDebuggerForm connectForm = new ConnectDebuggerForm();

		/// <summary>
		/// Raised on every grid selection change, with the selected paused microflow or null when
		/// nothing is selected.
		/// </summary>
		public event Action<PausedMicroflow> ActivePausedMicroflowChanged;

		public IDebuggerController Controller
		{
			get
			{
				return controller;
			}
		}

		public DebuggerControl()
		{
			InitializeComponent();
			
			// Without an initialized core the constructor stops after building the controls, so
			// every service field and commandButtons stay null.
			if (!ModelerCore.IsInitialized)
                return;
            
			guiThreadExecutor = DIContainer.ServiceLocator.Resolve<IGuiThreadExecutor>();
			applicationManager = DIContainer.ServiceLocator.Resolve<IApplicationManager>();
			documentManager = DIContainer.ServiceLocator.Resolve<IDocumentManager>();
			localRunner = DIContainer.ServiceLocator.Resolve<ILocalRunner>();
			controller = DIContainer.ServiceLocator.Resolve<IDebuggerController>();
			modelerVersionProvider = DIContainer.ServiceLocator.Resolve<IModelerVersionProvider>();
			var optionProvider = DIContainer.ServiceLocator.Resolve<IOptionProvider>();
			commandButtons = new Dictionary<ToolStripButton, DebuggerCommand>
			{
				{btnStepInto, DebuggerCommand.StepInto},
				{btnStepOver, DebuggerCommand.StepOver},
				{btnStepOut, DebuggerCommand.StepOut},
				{btnContinue, DebuggerCommand.Continue}
			};

			documentManager.ActiveDocumentChanged += ToggleExecuteCurrentButton;
			
			controller.IsConnectedChanged += ControllerOnIsConnectedChanged;
			controller.PausedMicroflowsChanged += ControllerOnPausedMicroflowsChanged;
			controller.BreakpointHit += ControllerOnBreakpointHit;
			controller.Disconnected += ControllerOnDisconnected;

			btnConnect.Image = Icons.Connect;
			btnStepInto.Image = Icons.StepInto;
			btnStepOver.Image = Icons.StepOver;
			btnStepOut.Image = Icons.StepOut;
			btnContinue.Image = Icons.DebuggerContinue;
			btnExecuteCurrentDocument.Image = Icons.RunInSandbox;

			// The Run active button and its separator appear only when EnableRunActiveFlowOption
			// was specified.
			btnExecuteCurrentDocument.Visible = optionProvider.Options.IsOptionSpecified<EnableRunActiveFlowOption>();
			toolStripSeparator2.Visible = btnExecuteCurrentDocument.Visible;
		}

		public override void Init(IDockControlContainer container)
		{
			base.Init(container);

			// The grid pulls its rows from controller.PausedMicroflows on each rebuild, and
			// InitPausedMicroflowsGrid defines its columns.
			pausedMicroflowsGrid.Init<PausedMicroflow>(() => controller.PausedMicroflows, InitPausedMicroflowsGrid);
			SetUIState(UIState.Disconnected);
			// Debugging starts automatically when the local runner starts a runtime, and it stops
			// when the model is reloaded.
			localRunner.RuntimeStarted += StartDebugging;
			localRunner.ReloadingModel += StopDebugging;
		}

		private void ControllerOnIsConnectedChanged()
		{
			guiThreadExecutor.Execute(() => SetUIState(controller.IsConnected ? UIState.Connected : UIState.Disconnected));
		}

		private void ControllerOnPausedMicroflowsChanged()
		{
			guiThreadExecutor.Execute(pausedMicroflowsGrid.Rebuild);
		}

		private void ControllerOnBreakpointHit(PausedMicroflow pausedMicroflow)
		{
			var mainForm = ModelerGui.Instance.MainForm;
			guiThreadExecutor.Execute(() =>
			{
				// Selecting the object raises SelectionChanged, which opens the editor at the
				// break location and enables the step buttons before the dock is shown and the
				// window flashes.
				pausedMicroflowsGrid.SelectObject(pausedMicroflow);
				mainForm.ActivateDebuggerDock();
				applicationManager.FlashMainWindow();
			});
		}

		private void ControllerOnDisconnected(DisconnectedType type, Exception exception)
		{
			guiThreadExecutor.Execute(() =>
			{
				// A lost connection is only logged, a takeover by another client is reported in a
				// dialog, and a normal disconnect is silent.
				switch (type)
				{
					case DisconnectedType.ConnectionLost:
						LoggerUtil.ErrorException(logger, "Debugging was disconnected.", exception);
						break;
					case DisconnectedType.SomeoneElseConnected:
						Dialogs.InfoTopLevel("Debugging was disconnected, because someone else connected to the debugger.");
						break;
					case DisconnectedType.Normal:
						break;
					default:
						throw new ArgumentOutOfRangeException("type");
				}
			});
		}

		private void ToggleExecuteCurrentButton(IDocument document)
		{
			// The button is enabled only when the debugger is connected, the document is a
			// microflow, and that microflow has zero parameters, because execution passes just its
			// full name. A null document or a microflow with one parameter leaves the button
			// disabled.
			btnExecuteCurrentDocument.Enabled = controller.IsConnected &&
				document is Microflows.Microflow &&
				((Microflows.Microflow)document).GetParameters().Count == 0;
		}
		
		private void StartDebugging()
		{
			// Debugging starts only when the runner has a non-empty admin password; otherwise
			// nothing happens and the user must connect manually.
			var runnerPassword = ModelerGui.Instance.LocalRunner.AdminPassword;
			if (!SecureStringUtil.IsNullOrEmpty(runnerPassword))
				StartLocalDebugging(runnerPassword);
		}

		protected override void ProjectClosed(IProject project)
		{
			base.ProjectClosed(project);
			StopDebugging();
		}

		protected override void DockClosing(CancelEventArgs eventArgs)
		{
			base.DockClosing(eventArgs);
			// The close is cancelled while any microflow is still paused.
			if (controller.PausedMicroflows.Any())
			{
				Dialogs.Info("The debugger dock cannot be closed, because there are still paused microflows.");
				eventArgs.Cancel = true;
			}
		}

		private static void InitPausedMicroflowsGrid(IGridConfig<PausedMicroflow> config)
		{
			config.AddImageColumn("", 24, pausedMicroflow => pausedMicroflow.GetMicroflowImage()).FixedWidth();
			config.AddTextColumn("Paused microflow/rule", 10, pausedMicroflow => pausedMicroflow.GetMicroflowName());
			config.AddTextColumn("Object", 10, pausedMicroflow => pausedMicroflow.GetMicroflowObjectName());
		}

		private static void RefreshMicroflowEditors()
		{
			foreach (var microflowEditorControl in ModelerGui.Instance.MainForm.GetTabbedEditorControls().OfType<MicroflowEditor>())
				microflowEditorControl.RebuildContents();
		}

		private void SetUIState(UIState state)
		{
			// Only the connect button changes per state. Run active is re-evaluated afterwards
			// because its enabled state depends on controller.IsConnected.
			switch (state)
			{
				case UIState.Disconnected:
					btnConnect.Enabled = true;
					btnConnect.Text = "Connect...";
					btnConnect.ToolTipText = "";
					break;
				case UIState.Connecting:
					btnConnect.Enabled = false;
					btnConnect.Text = "Connecting...";
					btnConnect.ToolTipText = "";
					break;
				case UIState.Connected:
					btnConnect.Enabled = true;
					btnConnect.Text = "Disconnect";
					btnConnect.ToolTipText = "Connected to " + controller.RuntimeUrl;
					break;
				default:
					throw new ArgumentOutOfRangeException("state");
			}
		    ToggleExecuteCurrentButton(documentManager.GetActiveDocument());
		}

		private enum UIState
		{
			Disconnected,
			Connecting,
			Connected
		}

		void btnConnect_Click(object sender, EventArgs e)
		{
			// The one button toggles the session: it connects when disconnected and stops the
			// session otherwise.
			if (!controller.IsConnected)
			{
				Connect();
                return;
            }

			StopDebugging();
		}

		private void btnExecuteCurrentDocument_Click(object sender, EventArgs e)
		{
			if (controller.IsConnected)
			{
				var document = documentManager.GetActiveDocument();
				if (document is Microflows.Microflow microflow)
					BackgroundUtil.Do(() => controller.ExecuteMicroflow(microflow.Identifier.FullName), null, HandleException);
			}
		}

		public void Connect()
		{
			// Returns silently when the dialog is cancelled.
			if (!DialogUtils.ShowDialog(connectForm))
				return;

			switch (connectForm.ConnectTo)
			{
				case ConnectionMode.Local:
					// For a local connection the runner's admin password is used when it is
					// non-empty; otherwise this fixed default is used.
					var defaultAdminPassword = SecureStringUtil.ToSecureString("1");
					var adminPassword = ModelerGui.Instance.LocalRunner.AdminPassword;
					if (!SecureStringUtil.IsNullOrEmpty(adminPassword))
						defaultAdminPassword = adminPassword;
					StartLocalDebugging(defaultAdminPassword);
					break;
				case ConnectionMode.Remote:
					StartDebugging(connectForm.Url, connectForm.Password, ConnectionMode.Remote);
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private PausedMicroflow GetSelectedPausedMicroflow()
		{
			return pausedMicroflowsGrid.GetSelectedObjects().OfType<PausedMicroflow>().FirstOrDefault();
		}

		public IMicroflowObject GetActivePausedObject(IMicroflowBase microflow)
		{
			// Returns the paused object of the selected entry only when that entry belongs to the
			// given microflow; for an entry of another microflow it yields null.
			return GetSelectedPausedMicroflow().Apply(p => p.Microflow == microflow ? p.MicroflowObject : null);
		}

		public IEnumerable<IMicroflowObject> GetInactivePausedObjects(IMicroflowBase microflow)
		{
			// Returns the paused objects of every entry for this microflow, including the selected
			// one.
			return controller.PausedMicroflows.Where(p => p.Microflow == microflow).SelectNotNull(p => p.MicroflowObject);
		}

		void pausedMicroflowsGrid_SelectionChanged()
		{
			var pausedMicroflow = GetSelectedPausedMicroflow();
			if (pausedMicroflow != null)
			{
				// Opens the paused microflow with focus on the object it stopped at.
				pausedMicroflow.Microflow.Edit(new FocusInfo(pausedMicroflow.MicroflowObject, true));
			}

			// All open microflow editors are rebuilt so they can redraw against the new selection.
			RefreshMicroflowEditors();

			foreach (var button in commandButtons.Keys)
				button.Enabled = pausedMicroflow != null;

			if (ActivePausedMicroflowChanged != null)
				ActivePausedMicroflowChanged(pausedMicroflow);
		}

		void OnCommandButtonClick(object sender, EventArgs e)
		{
			ExecuteCommand(commandButtons[(ToolStripButton)sender]);
		}

		public void ExecuteCommand(DebuggerCommand debuggerCommand)
		{
			// The debug id is read on the GUI thread before the background call, so the command
			// targets the entry that was selected at click time.
			var debugId = GetSelectedPausedMicroflow().DebugEvent.DebugId;
			BackgroundUtil.Do(() => controller.IssueCommand(debuggerCommand, debugId), null, HandleException);
		}

		public bool AddBreakpoint(string microflowName, string objectID, string condition)
		{
			// Returns true on success. ProgressUtil reports failures as a ProgressException whose
			// InnerException holds the real error.
			try
			{
				ProgressUtil.Do("Adding breakpoint...", () => controller.AddBreakpoint(microflowName, objectID, condition));
				return true;
			}
			catch (ProgressException e)
			{
				var ex = e.InnerException as DebuggerException;
				// A protocol error means the runtime refused the breakpoint location; the user is
				// told it will be disabled and false is returned. Every other error goes to
				// HandleException and also returns false.
				if (ex != null && ex.Type == DebuggerExceptionType.ProtocolError)
				{
					Dialogs.Info("You cannot add a breakpoint here to the running application. The breakpoint will be disabled.", "Error message: " + e.InnerException.Message + ".");
				}
				else
				{
					HandleException(e.InnerException);
				}

				return false;
			}
		}

		public void RemoveBreakpoint(string objectID)
		{
			try
			{
				ProgressUtil.Do("Removing breakpoint...", () => controller.RemoveBreakpoint(objectID));
			}
			catch (ProgressException e)
			{
				HandleException(e.InnerException);
			}
		}

		private void StartLocalDebugging(SecureString adminPassword)
		{
			var configuration = ModelerGui.Instance.Project.Settings.ConfigurationSettings.ActiveConfiguration;
			var ralmeTixAdminPort = configuration.AdminPortNumber;
			// A fresh random GUID serves as the debugger password for each local session.
			var password = SecureStringUtil.ToSecureString(Guid.NewGuid().ToString());
			var runtimePort = configuration.RuntimePortNumber;
			var url = string.Format("http://127.0.0.1:{0}/debugger/", runtimePort);

			SetUIState(UIState.Connecting);

			BackgroundUtil.Do(() =>
				{
					// The admin API, on the admin port, enables the debugger with the generated
					// password; only after it succeeds does StartDebugging connect on the runtime
					// port with that same password.
					var ralmeTixClient = new RALMETIXClient("http://127.0.0.1:" + ralmeTixAdminPort, adminPassword);
					ralmeTixClient.EnableDebugger(password);
				},
				() => StartDebugging(url, password, ConnectionMode.Local),
				exception =>
				{
					SetUIState(UIState.Disconnected);
					// The client exception is unwrapped to its WebException so the dialog shows
					// the network cause.
					if (exception is RALMETIXException && exception.InnerException is WebException)
						exception = exception.InnerException;
					Dialogs.InfoTopLevel("An error occurred while enabling the debugger. Are you sure that the runtime is running?\r\n\r\nError message: " + exception.Message, exception.ToString());
				});
		}

		private void StartDebugging(string url, SecureString password, ConnectionMode mode)
		{
			SetUIState(UIState.Connecting);

			// The success path does not set the Connected state itself. It only warns about a
			// runtime version mismatch, which is skipped for development builds, or a project id
			// mismatch. Failure resets the state to Disconnected.
			BackgroundUtil.Do(() => controller.StartDebugging(url, password, mode),
				(IStartSessionResult result) =>
				{
					var remoteRuntimeVersion = result.RuntimeVersion;
					if (!modelerVersionProvider.IsDevelopmentVersion() && remoteRuntimeVersion != modelerVersionProvider.GetVersionText())
					{
						var remoteVersion = modelerVersionProvider.GetDisplayVersion(remoteRuntimeVersion);
						Dialogs.WarningTopLevel("The remote runtime version (" + remoteVersion + ") is different from the version of this Zenranix Studio Pro. This might lead to unpredictable results.");
					}

					if (result.ProjectId != ModelerGui.Instance.Project.ID)
					{
						Dialogs.WarningTopLevel("The currently opened project does not match the project being debugged. This means that break locations cannot be visualized and no breakpoints can be set.");
					}
				},
				exception =>
				{
					SetUIState(UIState.Disconnected);
					HandleException(exception);
				});
		}

		public void StopDebugging()
		{
			try
			{
				// Runs under a progress dialog, and the wrapped inner exception is passed to
				// HandleException.
				ProgressUtil.Do("Stopping debugging session...", () => controller.StopDebugging());
			}
			catch (ProgressException e)
			{
				HandleException(e.InnerException);
			}
		}

		private static void HandleException(Exception exception)
		{
			// Not-connected, connection-failed and authentication failures show short info
			// dialogs. Protocol and server errors show error dialogs that include the details. Any
			// other debugger exception type throws. Exceptions that are not debugger exceptions
			// get a generic error dialog.
			var debuggerException = exception as DebuggerException;
			if (debuggerException != null)
			{
				switch (debuggerException.Type)
				{
					case DebuggerExceptionType.NotConnected:
						Dialogs.InfoTopLevel("The debugger is not connected.");
						break;
					case DebuggerExceptionType.ConnectionFailed:
						Dialogs.InfoTopLevel("Unable to connect to a debugger at the specified location.");
						break;
					case DebuggerExceptionType.AuthenticationFailed:
						Dialogs.InfoTopLevel("Incorrect debugger password specified.");
						break;
					case DebuggerExceptionType.ProtocolError:
						Dialogs.ErrorTopLevel("A protocol error occurred while communicating with the debugger.\r\n\r\nError message: " + exception.Message, exception.ToString());
						break;
					case DebuggerExceptionType.ServerError:
						Dialogs.ErrorTopLevel("A server error occurred while communicating with the debugger.\r\n\r\nError message: " + exception.Message, exception.ToString());
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			else
			{
				Dialogs.ErrorTopLevel("An error occurred while communicating with the debugger.\r\n\r\nError message: " + exception.Message, exception.ToString());
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid and the tool strip. The grid is added before the tool strip, so the tool
		/// strip is docked first at the top and the fill-docked grid takes the remaining area.
		/// Button icons are assigned later in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			pausedMicroflowsGrid = new Grid();
			toolStrip = new ToolStripEx();
			btnConnect = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			btnExecuteCurrentDocument = new ToolStripButton();
			toolStripSeparator2 = new ToolStripSeparator();
			btnStepInto = new ToolStripButton();
			btnStepOver = new ToolStripButton();
			btnStepOut = new ToolStripButton();
			btnContinue = new ToolStripButton();
			toolStrip.SuspendLayout();
			SuspendLayout();

			pausedMicroflowsGrid.Dock = DockStyle.Fill;
			pausedMicroflowsGrid.Location = new Point(0, 29);
			pausedMicroflowsGrid.Name = "pausedMicroflowsGrid";
			pausedMicroflowsGrid.Size = new Size(808, 502);
			pausedMicroflowsGrid.TabIndex = 0;
			pausedMicroflowsGrid.SelectionChanged += pausedMicroflowsGrid_SelectionChanged;

			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[]
			{
				btnConnect,
				toolStripSeparator1,
				btnExecuteCurrentDocument,
				toolStripSeparator2,
				btnStepInto,
				btnStepOver,
				btnStepOut,
				btnContinue
			});
			toolStrip.Location = new Point(0, 0);
			toolStrip.Name = "toolStrip";
			toolStrip.Size = new Size(808, 29);
			toolStrip.TabIndex = 5;

			btnConnect.ImageTransparentColor = Color.Magenta;
			btnConnect.Name = "btnConnect";
			btnConnect.Size = new Size(85, 24);
			btnConnect.Text = "Connect...";
			btnConnect.Click += btnConnect_Click;

			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(6, 27);

			btnExecuteCurrentDocument.ImageTransparentColor = Color.Magenta;
			btnExecuteCurrentDocument.Name = "btnExecuteCurrentDocument";
			btnExecuteCurrentDocument.Size = new Size(85, 24);
			btnExecuteCurrentDocument.Text = "Run active";
			btnExecuteCurrentDocument.Click += btnExecuteCurrentDocument_Click;

			btnStepInto.ImageTransparentColor = Color.Magenta;
			btnStepInto.Name = "btnStepInto";
			btnStepInto.Size = new Size(78, 24);
			btnStepInto.Text = "Step into";
			btnStepInto.ToolTipText = "Step into (Alt+F5)";
			btnStepInto.Click += OnCommandButtonClick;

			btnStepOver.ImageTransparentColor = Color.Magenta;
			btnStepOver.Name = "btnStepOver";
			btnStepOver.Size = new Size(80, 24);
			btnStepOver.Text = "Step over";
			btnStepOver.ToolTipText = "Step over (Alt+F6)";
			btnStepOver.Click += OnCommandButtonClick;

			btnStepOut.ImageTransparentColor = Color.Magenta;
			btnStepOut.Name = "btnStepOut";
			btnStepOut.Size = new Size(75, 24);
			btnStepOut.Text = "Step out";
			btnStepOut.ToolTipText = "Step out (Alt+F7)";
			btnStepOut.Click += OnCommandButtonClick;

			btnContinue.ImageTransparentColor = Color.Magenta;
			btnContinue.Name = "btnContinue";
			btnContinue.Size = new Size(80, 24);
			btnContinue.Text = "Continue";
			btnContinue.ToolTipText = "Continue (Alt+F8)";
			btnContinue.Click += OnCommandButtonClick;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(pausedMicroflowsGrid);
			Controls.Add(toolStrip);
			Name = "DebuggerControl";
			Size = new Size(808, 531);
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
