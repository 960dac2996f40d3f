/*
 * Toolbar-and-log panel that tracks a runtime's state. Init wires the context's launching event
 * and the controller's connection, log and disconnect events, then syncs to the current connection
 * state. Two flags, isLaunching and isConnected, decide which buttons are enabled and whether
 * Start reads Start or Restart. Calls may come from non-UI threads, so DisenableControls
 * re-invokes itself on the UI thread before touching buttons. Init must run before any button
 * handler, because every handler uses the stored context or controller.
 */
using System;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

namespace Zenranix.Modeler.RALMETIXGui
{
	public class RALMETIXRuntimeControl : UserControl
	{
		private IRuntimeController runtimeController;
		private IRuntimeControlContext runtimeControlContext;
		private bool isLaunching, isConnected;
		private System.ComponentModel.IContainer components;
		private ToolStripEx toolStrip;
		private RALMETIXLoggingControl loggingControl;
		private ToolStripButton btnClear;
		private ToolStripButton btnLock;
		private ToolStripLabel lblStatus;
		private ToolStripDropDownButton btnAdvanced;
		private ToolStripMenuItem btnStartHsqldbGui;
		private ToolStripButton btnStop;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem btnSetLogLevels;
		private ToolStripButton btnStart;
		private ToolStripMenuItem mnuShowRuntimeThreads;

		public RALMETIXRuntimeControl()
		{
			InitializeComponent();

			lblStatus.Image = Icons.Throbber_Gif;
			btnStart.Image = Icons.RunSolid;
			btnStop.Image = Icons.StopSolid;
			btnClear.Image = Icons.Clear;
			btnLock.Image = Icons.Lock;
		}

		/// <summary>
		/// Starts the log control's drain loop before subscribing to LogLineReceived, so incoming
		/// lines are shown rather than only queued.
		/// </summary>
		public void Init(IRuntimeControlContext _runtimeControlContext,IRuntimeController _runtimeController )
		{
			runtimeControlContext = _runtimeControlContext;
			runtimeControlContext.RuntimeLaunching += OnRuntimeLaunching;
			DisenableControls();
			loggingControl.Init();

			// Hides Start entirely when the context reports it cannot start a server; Restart uses
			// the same button.
			btnStart.Visible = runtimeControlContext.CanStartServer();

			runtimeController = _runtimeController;
			runtimeController.IsConnectedChanged += RuntimeControllerOnIsConnectedChanged;
			runtimeController.LogLineReceived += loggingControl.AppendLogLine;
			// Adds a synthetic Info line with no node or cause, so it appears with blank icons and
			// no cause marker.
			runtimeController.LoggingDisconnected += () =>
				loggingControl.AppendLogLine(new LogLine {
					Level = LogLevel.Info,
					TimeStamp = DateTime.Now,
					Message = "(Logging disconnected)"
				});

			// Syncs with the connection state at Init time, because IsConnectedChanged only
			// reports later changes. If already connected, this adds a separator to a non-empty
			// log.
			SetIsConnected(runtimeController.IsConnected);
		}

		private void OnRuntimeLaunching()
		{
			isLaunching = true;
			DisenableControls();
		}

		private void RuntimeControllerOnIsConnectedChanged(IsConnectedChangedEventArgs eventArgs)
		{
			// connect/disconnect is asynchronous, so don't expect to set isLaunching simply when the manager told us it launching
			// instead of setting isLaunching after immediately after starting, set it before the first connect attempt succeeds
			isLaunching = false;
			SetIsConnected(eventArgs.IsConnected);
		}

		/// <summary>
		/// Only a false-to-true transition adds a separator and releases Scroll Lock. Every other
		/// call, including a repeated true, only refreshes the buttons.
		/// </summary>
		private void SetIsConnected(bool connected)
		{
			var wasConnected = isConnected;
			isConnected = connected;
			if (isConnected && !wasConnected)
			{
				UpdateGuiForStart();
			}
			else
			{
				// Disable stop button if not connected
				DisenableControls();
			}
		}

		/// <summary>
		/// Gui operations for when we start the app
		/// </summary>
		private void UpdateGuiForStart()
		{
			DoOnGuiThread(() =>
			{
				loggingControl.AddSeparator();
				// Unchecking fires btnLock_CheckedChanged, which turns auto-scrolling back on for
				// the new run's output.
				btnLock.Checked = false;
				DisenableControls();
			});
		}

		public void Clear()
		{
			loggingControl.Clear();
		}

		public void ShowProgressIndicator(string statusText)
		{
			this.lblStatus.Text = statusText;
			this.lblStatus.Visible = true;
		}

		public void HideProgressIndicator()
		{
			this.lblStatus.Visible = false;
		}

		private void DisenableControls()
		{
			// Invoke blocks the calling thread until the UI thread has applied the button state.
			if (InvokeRequired)
			{
				DoOnGuiThread(DisenableControls);
				return;
			}

			SetButtonsEnabled(isLaunching, isConnected);
		}

		/// <summary>
		/// Launching or connected shows Restart with the stop-and-run icon and enables Stop. Log
		/// levels, the database viewer and the thread list need a live connection, and the viewer
		/// also needs the context's permission.
		/// </summary>
		private void SetButtonsEnabled(bool runtimeIsLaunching, bool runtimeIsLaunched)
		{
			btnStart.Image = runtimeIsLaunching || runtimeIsLaunched ? Icons.StopAndRunSolid : Icons.RunSolid;
			btnStart.Text = runtimeIsLaunching || runtimeIsLaunched ? "Restart" : "Start";
			btnStop.Enabled = runtimeIsLaunching || runtimeIsLaunched;
			btnSetLogLevels.Enabled = runtimeIsLaunched;
			btnStartHsqldbGui.Enabled = runtimeIsLaunched && runtimeControlContext.ShowBrowseBuiltInDatabaseButton();
			mnuShowRuntimeThreads.Enabled = runtimeIsLaunched;
		}

		private void DoOnGuiThread([InstantHandle] Action action)
		{
			// This will block the current thread until this call finishes.
			this.Invoke(new MethodInvoker(action));
		}

		/// <summary>
		/// A ProgressException is unwrapped to its inner exception for the error dialog, while
		/// other exceptions propagate. DisenableControls runs after success or a ProgressException,
		/// not after other failures.
		/// </summary>
		private void DoInBackground(string statusText, Action action)
		{
			try
			{
				ProgressUtil.Do(statusText, action);
			}
			catch (Utility.Progress.ProgressException ex)
			{
				ShowErrorDialog(ex.InnerException);
			}
			DisenableControls();
		}

		public static void ShowErrorDialog(Exception exception)
		{
			// Server-side errors show request action, message, cause and stack trace; anything
			// else shows the exception's full ToString text.
			if (exception is RALMETIXException ex && ex.IsServerError)
				Dialogs.Error("The server was unable to complete the request due to an error.",
				              $"Request action: {ex.RequestActionName}\r\nMessage: {ex.ServerMessage}\r\nCause: {ex.ServerCause}\r\nStack trace: {ex.ServerStackTrace}");
			else
				Dialogs.Error("An error occurred while communicating with the server.", exception.ToString());
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			// Serves both Start and Restart; the resulting state changes arrive later through
			// RuntimeLaunching and IsConnectedChanged.
			runtimeControlContext.StartServer();
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			runtimeControlContext.StopServer();
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			loggingControl.Clear();
		}

		private void btnLock_CheckedChanged(object sender, EventArgs e)
		{
			// Checked means locked, so scrolling is the inverse of the button state.
			loggingControl.EnableScrolling = !btnLock.Checked;
		}

		private void btnSetLogLevels_Click(object sender, EventArgs e)
		{
			using (var form = new SetLogLevelsForm(runtimeController))
				form.ShowDialog(this.ParentForm);
		}

		private void btnStartHsqldbGui_Click(object sender, EventArgs e)
		{
			DoInBackground("Starting built-in database viewer...", () => runtimeController.StartBuiltInDatabaseBrowser());
		}

		private void mnuShowRuntimeThreads_Click(object sender, EventArgs e)
		{
			DialogUtils.ShowEtoDialog(new RuntimeThreadsForm(runtimeController));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
			this.btnStart = new System.Windows.Forms.ToolStripButton();
			this.btnStop = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnClear = new System.Windows.Forms.ToolStripButton();
			this.btnLock = new System.Windows.Forms.ToolStripButton();
			this.lblStatus = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAdvanced = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnSetLogLevels = new System.Windows.Forms.ToolStripMenuItem();
			this.btnStartHsqldbGui = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowRuntimeThreads = new System.Windows.Forms.ToolStripMenuItem();
			this.loggingControl = new Zenranix.Modeler.RALMETIXGui.RALMETIXLoggingControl();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.ClickThrough = true;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnStart,
            this.btnStop,
            this.toolStripSeparator1,
            this.btnClear,
            this.btnLock,
            this.lblStatus,
            this.toolStripSeparator2,
            this.btnAdvanced});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.SuppressHighlighting = false;
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "toolStrip1";
			// 
			// btnStart
			// 
			this.btnStart.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(67, 36);
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(67, 36);
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
			// 
			// btnClear
			// 
			this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(73, 36);
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnLock
			// 
			this.btnLock.CheckOnClick = true;
			this.btnLock.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLock.Name = "btnLock";
			this.btnLock.Size = new System.Drawing.Size(132, 36);
			this.btnLock.Text = "Scroll Lock";
			this.btnLock.CheckedChanged += new System.EventHandler(this.btnLock_CheckedChanged);
			// 
			// lblStatus
			// 
			this.lblStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(79, 36);
			this.lblStatus.Text = "Status";
			this.lblStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.lblStatus.Visible = false;
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
			// 
			// btnAdvanced
			// 
			this.btnAdvanced.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSetLogLevels,
            this.btnStartHsqldbGui,
            this.mnuShowRuntimeThreads});
			this.btnAdvanced.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdvanced.Name = "btnAdvanced";
			this.btnAdvanced.Size = new System.Drawing.Size(142, 36);
			this.btnAdvanced.Text = "Advanced";
			// 
			// btnSetLogLevels
			// 
			this.btnSetLogLevels.Name = "btnSetLogLevels";
			this.btnSetLogLevels.Size = new System.Drawing.Size(425, 38);
			this.btnSetLogLevels.Text = "Set log levels...";
			this.btnSetLogLevels.Click += new System.EventHandler(this.btnSetLogLevels_Click);
			// 
			// btnStartHsqldbGui
			// 
			this.btnStartHsqldbGui.Name = "btnStartHsqldbGui";
			this.btnStartHsqldbGui.Size = new System.Drawing.Size(425, 38);
			this.btnStartHsqldbGui.Text = "Start built-in database viewer";
			this.btnStartHsqldbGui.Click += new System.EventHandler(this.btnStartHsqldbGui_Click);
			// 
			// mnuShowRuntimeThreads
			// 
			this.mnuShowRuntimeThreads.Name = "mnuShowRuntimeThreads";
			this.mnuShowRuntimeThreads.Size = new System.Drawing.Size(425, 38);
			this.mnuShowRuntimeThreads.Text = "Show runtime threads";
			this.mnuShowRuntimeThreads.Click += new System.EventHandler(this.mnuShowRuntimeThreads_Click);
			// 
			// loggingControl
			// 
			this.loggingControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.loggingControl.Location = new System.Drawing.Point(0, 55);
			this.loggingControl.Margin = new System.Windows.Forms.Padding(12);
			this.loggingControl.Name = "loggingControl";
			this.loggingControl.Size = new System.Drawing.Size(1384, 962);
			this.loggingControl.TabIndex = 1;
			// 
			// RALMETIXRuntimeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.loggingControl);
			this.Controls.Add(this.toolStrip);
			this.Margin = new System.Windows.Forms.Padding(6);
			this.Name = "RALMETIXRuntimeControl";
			this.Size = new System.Drawing.Size(1384, 1017);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
