/*
 * Connects the GUI to a microflow debugger controller. Sessions start either locally, by first
 * enabling the debugger through the runtime's admin endpoint with a fresh random password, or
 * remotely with a URL and password from a dialog. Controller events are re-raised as this class's
 * own events on the GUI thread. The class also tracks the active document and the selected paused
 * microflow. Breakpoint and stop calls run under a progress wrapper and unwrap its
 * ProgressException, while execute and command calls run in the background. All failures end in
 * HandleException's dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.Microflows.Debugger
{
	[Service]
	public class DebuggerUI : IDebuggerUI
	{
		private readonly IDebuggerController controller;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IDialogs dialogs;
		private readonly ILocalRunner localRunner;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IProjectManager projectManager;
		private readonly ConnectDebuggerForm connectForm;
		private readonly ILogger logger = LogManager.GetCurrentClassLogger();
		private readonly IDocumentViewManager documentViewManager;

		/// <summary>
		/// Only the SelectedPausedMicroflow setter assigns this. It decides which paused object
		/// counts as active and which count as inactive.
		/// </summary>
		private PausedMicroflow selectedPausedMicroflow;
		/// <summary>
		/// This is updated from the document manager and read by CanExecuteActiveDocument and
		/// ExecuteActiveDocument.
		/// </summary>
		private IDocumentBase activeDocument;

		public DebuggerUI(IDebuggerController controller, IGuiThreadExecutor guiThreadExecutor, IDialogs dialogs, IDocumentManager documentManager, IDocumentViewManager documentViewManager, ILocalRunner localRunner, IModelerVersionProvider modelerVersionProvider, IProjectManager projectManager)
		{
			this.controller = controller;
			this.guiThreadExecutor = guiThreadExecutor;
			this.dialogs = dialogs;
			this.localRunner = localRunner;
			this.modelerVersionProvider = modelerVersionProvider;
			this.projectManager = projectManager;
			this.documentViewManager = documentViewManager;
			// A local runtime start tries to auto-connect through the parameterless StartDebugging
			// overload. A model reload ends the session.
			this.localRunner.RuntimeStarted += StartDebugging;
			this.localRunner.ReloadingModel += StopDebugging;
			documentManager.ActiveDocumentChanged += OnActiveDocumentChanged;
			this.controller.IsConnectedChanged += ControllerOnIsConnectedChanged;
			this.controller.PausedMicroflowsChanged += ControllerOnPausedMicroflowsChanged;
			this.controller.BreakpointHit += ControllerOnBreakpointHit;
			this.controller.Disconnected += ControllerOnDisconnected;
			// One form instance is created here and reused by every Connect call.
			connectForm = new ConnectDebuggerForm();
		}

		public event Action CanExecuteActiveDocumentChanged;
		public event Action<DebuggerUIState> DebuggerStateChanged;
		public event Action OnPausedMicroflowsChanged;
		public event Action<PausedMicroflow> OnSelectedPausedMicroflowChanged;
		public event Action<PausedMicroflow> OnBreakpointHit;

		public bool IsConnected => controller.IsConnected;
		public string RuntimeUrl => controller.RuntimeUrl;
		public IEnumerable<PausedMicroflow> PausedMicroflows => controller.PausedMicroflows;
		public PausedMicroflow SelectedPausedMicroflow
		{
			get => selectedPausedMicroflow;
			set
			{
				// The field is set at once on the calling thread, but the event and the editor
				// opening run later on the GUI thread. Because the lambda reads the field when it
				// runs, two quick sets both report the latest value.
				selectedPausedMicroflow = value;
				guiThreadExecutor.Execute(() =>
				{
					OnSelectedPausedMicroflowChanged?.Invoke(selectedPausedMicroflow);
					if (selectedPausedMicroflow != null)
					{
						var focusInfo = new FocusInfo(selectedPausedMicroflow.MicroflowObject, true);
						// This opens the paused microflow's document, focused on the object where
						// it is paused.
						documentViewManager.EditDocument(selectedPausedMicroflow.Microflow, focusInfo, false);
					}
				});
			}
		}
		public bool CanExecuteActiveDocument
		{
			get
			{
				// The result is true only when connected, the active document is a Microflow, and
				// that microflow has zero parameters. A microflow with one parameter gives false.
				if (controller.IsConnected)
				{
					var microflow = activeDocument as Microflow;
					if (microflow != null)
					{
						var parameters = microflow.GetParameters();
						return parameters.Count == 0; // Microflow cannot have parameters.
					}
				}
				return false;
			}
		}

		public IMicroflowObject GetActivePausedObject(IMicroflowBase microflow)
		{
			// This yields null when the selected paused microflow belongs to a different microflow
			// than the one asked about.
			return selectedPausedMicroflow.Apply(p => p.Microflow != microflow ? null : p.MicroflowObject);
		}
		/// <summary>
		/// Includes every paused instance of this microflow except the selected one; entries
		/// without a paused object are skipped.
		/// </summary>
		public IEnumerable<IMicroflowObject> GetInactivePausedObjects(IMicroflowBase microflow)
		{
			return controller.PausedMicroflows.Where(p => p.Microflow == microflow && p != selectedPausedMicroflow).SelectNotNull(p => p.MicroflowObject);
		}
		public void ExecuteActiveDocument()
		{
			// The method does nothing when disconnected or when the active document is not a
			// Microflow.
			if (controller.IsConnected)
			{
				if (this.activeDocument is Microflow microflow)
				{
					// The microflow is executed by its full name on a background thread, and
					// failures go to HandleException.
					BackgroundUtil.Do(() =>
					{
						var fullName = microflow.Identifier.FullName;
						controller.ExecuteMicroflow(fullName);
					}, onException: HandleException);
				}
			}
		}
		public bool AddBreakpoint(DebuggerBreakpoint breakpoint)
		{
			try
			{
				// Failures come back wrapped in ProgressException, and the real cause is its
				// InnerException.
				ProgressUtil.Do("Adding breakpoint...", () =>
				{
					controller.AddBreakpoint(breakpoint);
				});
				return true;
			}
			catch (ProgressException exception)
			{
				var debuggerException = exception.InnerException as DebuggerException;
				// A Client-type debugger error means the runtime refused this location, so a plain
				// info dialog replaces the generic error. Every failure path returns false, while
				// the disabling of the breakpoint mentioned in the message is left to the caller.
				if (debuggerException != null && debuggerException.Type == DebuggerExceptionType.Client)
				{
					dialogs.Info("You cannot add a breakpoint here to the running application. The breakpoint will be disabled.", "Error message: " + exception.InnerException.Message + ".");
				}
				else
				{
					HandleException(exception.InnerException);
				}
				return false;
			}
		}
		public void RemoveBreakpoint(string objectID)
		{
			try
			{
				ProgressUtil.Do("Removing breakpoint...", () =>
				{
					controller.RemoveBreakpoint(objectID);
				});
			}
			catch(ProgressException exception)
			{
				HandleException(exception.InnerException);
			}
		}
		public void StopDebugging()
		{
			try
			{
				// This is reached both from the UI and from the runner's ReloadingModel event.
				ProgressUtil.Do("Stopping debugging session...", () =>
				{
					controller.StopDebugging();	
				});
			}
			catch (ProgressException exception)
			{
				HandleException(exception.InnerException);
			}
		}
		public void Connect()
		{
			// Nothing happens unless the dialog is confirmed.
			if (DialogUtils.ShowDialog(connectForm))
			{
				switch (connectForm.ConnectTo)
				{
					case ConnectionMode.Local:
						// A fixed default admin password is used unless the local runner supplies
						// a non-empty override.
						var adminPassword = 1.ToString().ToSecureString();
						var overridenAdminPassword = this.localRunner.AdminPassword;

						if (!overridenAdminPassword.IsNullOrEmpty())
						{
							adminPassword = overridenAdminPassword;
						}

						StartLocalDebugging(adminPassword);
						break;
					case ConnectionMode.Remote:
						StartDebugging(connectForm.Url, connectForm.Password, ConnectionMode.Remote);
						break;
					default:
						// Any other connection mode throws.
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		public void ExecuteCommand(DebuggerCommand debuggerCommand)
		{
			// The selection is read once, so the null check and the debug ID use the same instance
			// even if the selection changes meanwhile.
			var pausedMicroflow = SelectedPausedMicroflow;
			if (pausedMicroflow == null)
			{
				return;
			}
			// The debug ID is captured before the background work starts, so a later change of
			// selection cannot alter which instance receives the command.
			var debugId = pausedMicroflow.DebugEvent.DebugId;
			BackgroundUtil.Do(() =>
			{
				controller.IssueCommand(debuggerCommand, debugId);
			}, onException: HandleException);
		}

		private void OnActiveDocumentChanged(IDocumentBase document)
		{
			activeDocument = document;
			RaiseCanExecuteActiveDocumentChanged();
		}
		private void StartDebugging()
		{
			// Auto-connect on runtime start happens only when an override password exists;
			// otherwise the user connects manually through Connect.
			var overridenAdminPassword = this.localRunner.AdminPassword;
			if (!overridenAdminPassword.IsNullOrEmpty())
			{
				StartLocalDebugging(overridenAdminPassword);
			}
		}
		private void StartLocalDebugging(SecureString adminPassword)
		{
			// With no open project, this returns without raising any state change.
			if (projectManager.Project == null)
			{
				return;
			}
			var configuration = projectManager.Project.Settings.ConfigurationSettings.ActiveConfiguration;
			int adminPort = configuration.AdminPortNumber;
			// A new random password is made for each session. It is first sent to the runtime
			// through EnableDebugger, then used to connect to the debugger URL.
			var password = Guid.NewGuid().ToString().ToSecureString();
			int runtimePort = configuration.RuntimePortNumber;
			var url = $"http://127.0.0.1:{runtimePort}/debugger/";
			// Connecting is raised here and again by StartDebugging(url, ...) once enabling
			// succeeds.
			RaiseDebuggerStateChanged(DebuggerUIState.Connecting);
			BackgroundUtil.Do(() =>
			{
				// The admin client talks to the admin port, authenticated with the admin password,
				// not the session password.
				var ralmetixClient = new RALMETIXClient("http://127.0.0.1:" + adminPort, adminPassword);
				ralmetixClient.EnableDebugger(password);
			}, () =>
			{
				// On success, the enabled debugger is connected to with the password just
				// registered.
				StartDebugging(url, password, ConnectionMode.Local);
			}, exception =>
			{
				RaiseDebuggerStateChanged(DebuggerUIState.Disconnected);
				// For a network failure, the inner web exception's message is shown instead of the
				// wrapper's, to explain why the runtime could not be reached.
				if (exception is RALMETIXException && exception.InnerException is System.Net.WebException)
				{
					exception = exception.InnerException;
				}
				dialogs.InfoTopLevel("An error occurred while enabling the debugger. Are you sure that the runtime is running?\r\n\r\nError message: " + exception.Message, exception.ToString());
			});
		}
		private void StartDebugging(string url, SecureString password, ConnectionMode mode)
		{
			RaiseDebuggerStateChanged(DebuggerUIState.Connecting);
			// The three callbacks are the background work, the success handler with the session
			// result, and the failure handler.
			BackgroundUtil.Do(() => controller.StartDebugging(url, password, mode), 
				result =>
				{
					var remoteRuntimeVersion = result.RuntimeVersion;
					// Development builds skip the version check. Otherwise the runtime's version
					// text must match exactly, and a mismatch only warns while the session
					// continues.
					if (!modelerVersionProvider.IsDevelopmentVersion() && remoteRuntimeVersion != modelerVersionProvider.GetVersionText())
					{
						var modelerVersion = modelerVersionProvider.GetDisplayVersion(remoteRuntimeVersion);
						dialogs.WarningTopLevel("The remote runtime version (" + modelerVersion + ") is different from the version of this Zenranix Studio Pro. This might lead to unpredictable results.");
					}
					var remoteAppId = result.ProjectId;
					// With no open project, id is null, so a non-null remote project ID triggers
					// the warning.
					var id = projectManager.Project?.ID;
					if (remoteAppId != id)
					{
						dialogs.WarningTopLevel("The currently opened project does not match the project being debugged. This means that break locations cannot be visualized and no breakpoints can be set.");
					}
				},
			exception =>
			{
				// On failure the UI leaves Connecting for Disconnected. On success no state is
				// raised here, because Connected comes from the controller's IsConnectedChanged
				// event.
				RaiseDebuggerStateChanged(DebuggerUIState.Disconnected);
				HandleException(exception);
			});
		}
		private void ControllerOnIsConnectedChanged()
		{
			// CanExecuteActiveDocument depends on IsConnected, so it is re-announced on every
			// connection change.
			RaiseDebuggerStateChanged(controller.IsConnected ? DebuggerUIState.Connected : DebuggerUIState.Disconnected);
			RaiseCanExecuteActiveDocumentChanged();
		}
		private void ControllerOnPausedMicroflowsChanged()
		{
			// The event is re-raised through guiThreadExecutor, so subscribers run on the GUI
			// thread.
			guiThreadExecutor.Execute(() =>
			{
				OnPausedMicroflowsChanged?.Invoke();
			});
		}
		private void ControllerOnBreakpointHit(PausedMicroflow pausedMicroflow)
		{
			guiThreadExecutor.Execute(() =>
			{
				OnBreakpointHit?.Invoke(pausedMicroflow);
			});
		}
		private void ControllerOnDisconnected(DisconnectedType type, Exception exception)
		{
			guiThreadExecutor.Execute(() =>
			{
				// An Exception disconnect is only logged, a session takeover shows an info dialog,
				// and Silent does nothing. Any other value throws inside the GUI callback.
				switch (type)
				{
					case DisconnectedType.Exception:
						logger.ErrorException("Debugging was disconnected.", exception);
						break;
					case DisconnectedType.SessionTakeover:
						dialogs.InfoTopLevel("Debugging was disconnected, because someone else connected to the debugger.");
						break;
					case DisconnectedType.Silent:
						break;
					default:
						throw new ArgumentOutOfRangeException("type");
				}
			});
		}
		private void RaiseCanExecuteActiveDocumentChanged()
		{
			guiThreadExecutor.Execute(() =>
			{
				CanExecuteActiveDocumentChanged?.Invoke();
			});
		}
		private void RaiseDebuggerStateChanged(DebuggerUIState state)
		{
			guiThreadExecutor.Execute(() =>
			{
				DebuggerStateChanged?.Invoke(state);
			});
		}
		private void HandleException(Exception exception)
		{
			// NotConnected, NotFound and Unauthorized get short info messages with no details.
			// Client and Server errors, and any non-debugger exception, get an error dialog with
			// the full exception text as details.
			var debuggerException = exception as DebuggerException;
			if (debuggerException != null)
			{
				switch (debuggerException.Type)
				{
					case DebuggerExceptionType.NotConnected:
						dialogs.InfoTopLevel("The debugger is not connected.");
						break;
					case DebuggerExceptionType.NotFound:
						dialogs.InfoTopLevel("Unable to connect to a debugger at the specified location.");
						break;
					case DebuggerExceptionType.Unauthorized:
						dialogs.InfoTopLevel("Incorrect debugger password specified.");
						break;
					case DebuggerExceptionType.Client:
						dialogs.ErrorTopLevel("A protocol error occurred while communicating with the debugger.\r\n\r\nError message: " + exception.Message, exception.ToString());
						break;
					case DebuggerExceptionType.Server:
						dialogs.ErrorTopLevel("A server error occurred while communicating with the debugger.\r\n\r\nError message: " + exception.Message, exception.ToString());
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			else
			{
				dialogs.ErrorTopLevel("An error occurred while communicating with the debugger.\r\n\r\nError message: " + exception.Message, exception.ToString());
			}
		}
	}
}
