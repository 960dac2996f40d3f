/*
 * Connects the microflow debugger controller to the Studio GUI. It starts debugging sessions in
 * two ways: automatically when the local runtime starts, or through a connect dialog for either
 * the embedded runtime or an external instance. It forwards breakpoint, step and execute requests,
 * and turns controller failures into dialogs. Controller and document-manager events are
 * subscribed once in the constructor and re-raised as this class's own events through the GUI
 * thread executor. Two pieces of state live here: the active document, which decides whether the
 * current microflow can be executed, and the selected paused microflow, which drives document
 * focus and the active and inactive paused-object markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Microflows.Debugger
{
	/// <summary>
	/// Connection status, runtime URL and the paused flows are read straight from the controller;
	/// only the selected pause and the active document are kept here.
	/// </summary>
	[Service]
	public class DebuggerUI : IDebuggerUI
	{
		private readonly IDebuggerController controller;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IDialogs dialogs;
		private readonly ILocalRunner localRunner;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IProjectManager projectManager;
		private readonly IDocumentViewManager documentViewManager;
		/// <summary>
		/// Created once and reused by every Connect call rather than built anew each time.
		/// </summary>
		private readonly ConnectDebuggerForm connectForm;

		private readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private PausedMicroflow selectedPausedMicroflow;
		private IDocument activeDocument;

		public event Action CanExecuteActiveDocumentChanged;
		public event Action<DebuggerUIState> DebuggerStateChanged;
		public event Action OnPausedMicroflowsChanged;
		public event Action<PausedMicroflow> OnSelectedPausedMicroflowChanged;
		public event Action<PausedMicroflow> OnBreakpointHit;

		/// <summary>
		/// All subscriptions are made here: a runtime start triggers the local auto-connect, a
		/// model reload stops the session, and active-document changes refresh
		/// CanExecuteActiveDocument. documentManager is used only for this subscription and is not
		/// stored.
		/// </summary>
		public DebuggerUI(IDebuggerController controller, IGuiThreadExecutor guiThreadExecutor, IDialogs dialogs, IDocumentManager documentManager, IDocumentViewManager documentViewManager, ILocalRunner localRunner, IModelerVersionProvider modelerVersionProvider, IProjectManager projectManager)
		{
			this.controller = controller;
			this.guiThreadExecutor = guiThreadExecutor;
			this.dialogs = dialogs;
			this.localRunner = localRunner;
			this.modelerVersionProvider = modelerVersionProvider;
			this.projectManager = projectManager;
			this.documentViewManager = documentViewManager;

			localRunner.RuntimeStarted += StartDebugging;
			localRunner.ReloadingModel += StopDebugging;
			documentManager.ActiveDocumentChanged += OnActiveDocumentChanged;

			controller.IsConnectedChanged += ControllerOnIsConnectedChanged;
			controller.PausedMicroflowsChanged += ControllerOnPausedMicroflowsChanged;
			controller.BreakpointHit += ControllerOnBreakpointHit;
			controller.Disconnected += ControllerOnDisconnected;

			connectForm = new ConnectDebuggerForm();
		}

		public bool IsConnected
		{
			get { return controller.IsConnected; }
		}

		public string RuntimeUrl
		{
			get { return controller.RuntimeUrl; }
		}

		public IEnumerable<PausedMicroflow> PausedMicroflows
		{
			get { return controller.PausedMicroflows; }
		}

		public PausedMicroflow SelectedPausedMicroflow
		{
			get { return selectedPausedMicroflow; }
			// The field is set at once, but the event and the document opening run inside the
			// GUI-thread callback, which reads the field again when it runs and so sees whatever
			// value is current at that moment.
			set
			{
				// Ensure that any updates (if any) happen on the GUI thread
				selectedPausedMicroflow = value;
				guiThreadExecutor.Execute(() =>
				{
					OnSelectedPausedMicroflowChanged?.Invoke(selectedPausedMicroflow);

					// Ensure the right document is opened and focused
					if (selectedPausedMicroflow != null)
					{
						// The paused object goes into FocusInfo so the opened editor focuses the
						// element where execution stopped; a null selection only raises the event
						// and opens nothing.
						var focusInfo = new FocusInfo(selectedPausedMicroflow.MicroflowObject, true);
						documentViewManager.EditDocument(selectedPausedMicroflow.Microflow, focusInfo, false);
					}
				});
			}
		}

		/// <summary>
		/// True only for a connected session whose active document is a Microflow with zero
		/// parameters; any other document, or none, gives false.
		/// </summary>
		public bool CanExecuteActiveDocument
		{
			get
			{
				var microflow = activeDocument as Microflow;
				return controller.IsConnected &&
					microflow != null &&
					microflow.GetParameters().Count == 0;
			}
		}

		/// <summary>
		/// Returns the paused object only when the selected pause belongs to the given microflow,
		/// otherwise null.
		/// </summary>
		public IMicroflowObject GetActivePausedObject(IMicroflowBase microflow)
		{
			return selectedPausedMicroflow.Apply(p => p.Microflow == microflow ? p.MicroflowObject : null);
		}

		/// <summary>
		/// Covers every paused flow in this microflow except the selected one; entries without
		/// an object are dropped.
		/// </summary>
		public IEnumerable<IMicroflowObject> GetInactivePausedObjects(IMicroflowBase microflow)
		{
			return controller
				.PausedMicroflows
				.Where(p => p.Microflow == microflow && p != selectedPausedMicroflow)
				.SelectNotNull(p => p.MicroflowObject);
		}

		/// <summary>
		/// Does nothing when disconnected or when the active document is not a Microflow; the
		/// parameter count is checked only by CanExecuteActiveDocument. The microflow is identified
		/// by its full name, runs in the background, and only failures are reported, via
		/// HandleException.
		/// </summary>
		public void ExecuteActiveDocument()
		{
			if (controller.IsConnected)
			{
				var microflow = activeDocument as Microflow;
				if (microflow != null)
				{
					BackgroundUtil.Do(
						() => controller.ExecuteMicroflow(microflow.Identifier.FullName),
						null,
						HandleException);
				}
			}
		}

		/// <summary>
		/// Returns true once the controller accepts the breakpoint under a progress dialog, and
		/// false on any failure. A Protocol-type debugger error gets an info dialog saying the
		/// breakpoint will be disabled; every other inner exception goes to HandleException.
		/// </summary>
		public bool AddBreakpoint(DebuggerBreakpoint breakpoint)
		{
			try
			{
				ProgressUtil.Do(
					"Adding breakpoint...",
					() => controller.AddBreakpoint(breakpoint));
				return true;
			}
			catch (ProgressException e)
			{
				// The type is null when the inner exception is not a DebuggerException, and that
				// case falls to the default branch.
				var type = (e.InnerException as DebuggerException)?.Type;

				switch (type)
				{
					case DebuggerExceptionType.Protocol:
						dialogs.Info(
							"You cannot add a breakpoint here to the running application. The breakpoint will be disabled.",
							"Error message: " + e.InnerException.Message + ".");
						break;

					default:
						HandleException(e.InnerException);
						break;
				}

				return false;
			}
		}

		/// <summary>
		/// Failures are shown through HandleException and are not passed on to the caller.
		/// </summary>
		public void RemoveBreakpoint(string objectID)
		{
			try
			{
				ProgressUtil.Do(
					"Removing breakpoint...",
					() => controller.RemoveBreakpoint(objectID));
			}
			catch (ProgressException e)
			{
				HandleException(e.InnerException);
			}
		}

		/// <summary>
		/// Also runs as the local runner's ReloadingModel handler, so a model reload ends the
		/// session; failures are only shown in a dialog.
		/// </summary>
		public void StopDebugging()
		{
			try
			{
				ProgressUtil.Do(
					"Stopping debugging session...",
					() => controller.StopDebugging());
			}
			catch (ProgressException e)
			{
				HandleException(e.InnerException);
			}
		}

		/// <summary>
		/// Returns without doing anything if the dialog is cancelled.
		/// </summary>
		public void Connect()
		{
			if (!DialogUtils.ShowDialog(connectForm))
			{
				return;
			}

			switch (connectForm.ConnectTo)
			{
				case ConnectionMode.EmbeddedRuntime:
					// A fixed fallback admin password is replaced by the local runner's password
					// whenever that one is non-empty.
					var adminPassword = SecureStringUtil.ToSecureString("1");
					var runnerPassword = localRunner.AdminPassword;
					if (!SecureStringUtil.IsNullOrEmpty(runnerPassword))
					{
						adminPassword = runnerPassword;
					}

					StartLocalDebugging(adminPassword);
					break;

				case ConnectionMode.ExternalInstance:
					// For an external instance, the URL and password from the dialog go straight
					// to the controller, with no admin-API step.
					StartDebugging(connectForm.Url, connectForm.Password, ConnectionMode.ExternalInstance);
					break;

				default:
					// Any other ConnectTo value throws.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Ignored when nothing is selected. The debug id is read on the calling thread before the
		/// background work starts, so a later change of selection does not redirect this command.
		/// </summary>
		public void ExecuteCommand(DebuggerCommand debuggerCommand)
		{
			if (SelectedPausedMicroflow == null)
			{
				return;
			}

			var debugId = SelectedPausedMicroflow.DebugEvent.DebugId;
			BackgroundUtil.Do(
				() => controller.IssueCommand(debuggerCommand, debugId),
				null,
				HandleException);
		}

		/// <summary>
		/// Only stores the document; listeners re-query CanExecuteActiveDocument after the event.
		/// </summary>
		private void OnActiveDocumentChanged(IDocument document)
		{
			activeDocument = document;
			RaiseCanExecuteActiveDocumentChanged();
		}

		/// <summary>
		/// Handler for the runner's start event. It connects only when the runner has a non-empty
		/// admin password; otherwise debugging waits for a manual Connect.
		/// </summary>
		private void StartDebugging()
		{
			var adminPassword = localRunner.AdminPassword;
			if (!SecureStringUtil.IsNullOrEmpty(adminPassword))
			{
				StartLocalDebugging(adminPassword);
			}
		}

		private void StartLocalDebugging(SecureString adminPassword)
		{
			var project = projectManager.Project;
			if (project == null)
			{
				return;
			}

			var configuration = project.Settings.ConfigurationSettings.ActiveConfiguration;
			var adminPort = configuration.AdminPortNumber;
			var debugPassword = SecureStringUtil.ToSecureString(Guid.NewGuid().ToString());
			var runtimePort = configuration.RuntimePortNumber;
			var url = string.Format("http://127.0.0.1:{0}/debugger/", runtimePort);

			// Connecting is raised here and again by StartDebugging(url, ...) once the enable step
			// succeeds.
			RaiseDebuggerStateChanged(DebuggerUIState.Connecting);

			// Enable the debugger on the local runtime
			BackgroundUtil.Do(
				() =>
				{
					var ralmetixClient = new RALMETIXClient("http://127.0.0.1:" + adminPort, adminPassword);
					ralmetixClient.EnableDebugger(debugPassword);
				},
				() => StartDebugging(url, debugPassword, ConnectionMode.EmbeddedRuntime),
				exception =>
				{
					// A failed enable step never reaches the controller, so the state is reset to
					// Disconnected here.
					RaiseDebuggerStateChanged(DebuggerUIState.Disconnected);

					// Unpack inner exception for WebExceptions (these are wrapped in RALMETIXExceptions)
					if (exception is RALMETIXException && exception.InnerException is WebException)
					{
						exception = exception.InnerException;
					}

					dialogs.InfoTopLevel(
						"An error occurred while enabling the debugger. Are you sure that the runtime is running?\r\n\r\n"
							+ "Error message: " + exception.Message,
						exception.ToString());
				});
		}

		/// <summary>
		/// Raises Connecting, then connects in the background. On success it only warns and stays
		/// connected: once if the runtime version text differs from the modeler's (skipped for
		/// development builds), and once if the runtime's project id differs from the open
		/// project's id. With no open project that id is null, so it mismatches unless the runtime
		/// also reports null. Connected is not raised here; it comes from IsConnectedChanged.
		/// </summary>
		private void StartDebugging(string url, SecureString password, ConnectionMode mode)
		{
			RaiseDebuggerStateChanged(DebuggerUIState.Connecting);

			BackgroundUtil.Do(
				() => controller.StartDebugging(url, password, mode),
				result =>
				{
					var debuggerInfo = result;

					// Check modeler and runtime version compatibility
					var runtimeVersion = debuggerInfo.RuntimeVersion;
					
					if (!modelerVersionProvider.IsDevelopmentVersion() && runtimeVersion != modelerVersionProvider.GetVersionText())
					{
						var fullRuntimeVersion = modelerVersionProvider.GetDisplayVersion(runtimeVersion);
						dialogs.WarningTopLevel(
							"The remote runtime version (" + fullRuntimeVersion + ") is different from the version of this Zenranix Studio Pro. This might lead to unpredictable results.");
					}

					// Check project identifier
					var projectId = debuggerInfo.ProjectId;
					var openedProjectId = projectManager.Project?.ID;
					if (projectId != openedProjectId)
					{
						dialogs.WarningTopLevel("The currently opened project does not match the project being debugged. This means that break locations cannot be visualized and no breakpoints can be set.");
					}
				},
				exception =>
				{
					RaiseDebuggerStateChanged(DebuggerUIState.Disconnected);
					HandleException(exception);
				});
		}

		/// <summary>
		/// Maps the controller's flag to Connected or Disconnected, then refreshes execute
		/// availability, which depends on the connection.
		/// </summary>
		private void ControllerOnIsConnectedChanged()
		{
			RaiseDebuggerStateChanged(controller.IsConnected ? DebuggerUIState.Connected : DebuggerUIState.Disconnected);
			RaiseCanExecuteActiveDocumentChanged();
		}

		/// <summary>
		/// Moves the controller's notification onto the GUI thread before re-raising it.
		/// </summary>
		private void ControllerOnPausedMicroflowsChanged()
		{
			guiThreadExecutor.Execute(() => OnPausedMicroflowsChanged?.Invoke());
		}

		private void ControllerOnBreakpointHit(PausedMicroflow pausedMicroflow)
		{
			guiThreadExecutor.Execute(() => OnBreakpointHit?.Invoke(pausedMicroflow));
		}

		/// <summary>
		/// Remote halts are only logged, being displaced by another client shows a dialog, and
		/// user-requested disconnects are silent; this handler raises no state change itself.
		/// </summary>
		private void ControllerOnDisconnected(DisconnectedType type, Exception exception)
		{
			// Ensure that any updates (if any) happen on the GUI thread
			guiThreadExecutor.Execute(() =>
			{
				switch (type)
				{
					case DisconnectedType.RemoteHalted:
						logger.ErrorException("Debugging was disconnected.", exception);
						break;

					case DisconnectedType.LocalConnectionClosed:
						dialogs.InfoTopLevel("Debugging was disconnected, because someone else connected to the debugger.");
						break;

					case DisconnectedType.UserRequest:
						break;

					default:
						throw new ArgumentOutOfRangeException(nameof(type));
				}
			});
		}

		private void RaiseCanExecuteActiveDocumentChanged()
		{
			guiThreadExecutor.Execute(() => CanExecuteActiveDocumentChanged?.Invoke());
		}

		private void RaiseDebuggerStateChanged(DebuggerUIState state)
		{
			guiThreadExecutor.Execute(() => DebuggerStateChanged?.Invoke(state));
		}

		/// <summary>
		/// Known DebuggerException types get either a fixed info message (not connected, connection
		/// failed, wrong password) or an error dialog with details (protocol, server). Any other
		/// exception gets a generic error dialog with its full text, and an unrecognised
		/// DebuggerExceptionType throws.
		/// </summary>
		private void HandleException(Exception exception)
		{
			var debuggerException = exception as DebuggerException;
			if (debuggerException != null)
			{
				switch (debuggerException.Type)
				{
					case DebuggerExceptionType.NotConnected:
						dialogs.InfoTopLevel("The debugger is not connected.");
						break;

					case DebuggerExceptionType.RemoteConnectionFailed:
						dialogs.InfoTopLevel("Unable to connect to a debugger at the specified location.");
						break;

					case DebuggerExceptionType.InvalidPassword:
						dialogs.InfoTopLevel("Incorrect debugger password specified.");
						break;

					case DebuggerExceptionType.Protocol:
						dialogs.ErrorTopLevel(
							"A protocol error occurred while communicating with the debugger.\r\n\r\n"
								+ "Error message: " + exception.Message,
							exception.ToString());
						break;

					case DebuggerExceptionType.Server:
						dialogs.ErrorTopLevel(
							"A server error occurred while communicating with the debugger.\r\n\r\n"
								+ "Error message: " + exception.Message,
								exception.ToString());
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			else
			{
				dialogs.ErrorTopLevel(
					"An error occurred while communicating with the debugger.\r\n\r\n"
						+ "Error message: " + exception.Message,
					exception.ToString());
			}
		}
	}
}
