/*
 * Hosts a web page inside a tab. A toolbar drives an IHtmlView obtained from the main form, and
 * the view's events flow back to keep the Back and Forward buttons, the address box and the tab
 * Title in step. The constructor must build the designer controls before anything touches them. It
 * attaches its full-screen handler to the main form only for the control's lifetime. The device
 * buttons and the open-in-browser button hand off to BrowserTabPlugin and BrowserUtil, and
 * downloads are refused with a notice that can redirect to the external browser.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Browsers
{
	public class BrowserControl : UserControl, ITabContent
	{
		/// <summary>
		/// Order matters here: mainForm is stored first because InitializeButtonImages reads
		/// mainForm.IsFullScreen, and every toolbar step needs the controls that
		/// InitializeComponent creates. The view is created last so its event handlers find the
		/// buttons already present.
		/// </summary>
		public BrowserControl(IMainForm mainForm, bool showNavigationControls = false)
		{
			this.mainForm = mainForm;
			this.Title = "Loading...";
			InitializeComponent();
			// AutoSize is off for this button, so its 120-pixel designer width is scaled here for
			// the current DPI.
			btnOpenInBrowser.Width = GraphicsUtil.FixForDpi(btnOpenInBrowser.Width);
			UpdateNavigationControls(showNavigationControls);
			toolStrip.Renderer = new ToolStripProfessionalRenderer(CustomProfessionalColors.Instance);
			InitializeButtonImages();
			mainForm.IsFullScreenChanged += UpdateFullScreenButton;
			// Unsubscribing on Disposed keeps the main form from calling into this control after
			// it has been disposed.
			this.Disposed += (sender, eventArgs) => mainForm.IsFullScreenChanged -= UpdateFullScreenButton;
			this.htmlView = CreateHtmlView();
			this.panel.Controls.Add(htmlView.GetControl());
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "False positive. The arguments are given (parameters with a default value are ignored).")]
		private void UpdateNavigationControls(bool showNavigationControls)
		{
			btnBack.Visible = showNavigationControls;
			btnForward.Visible = showNavigationControls;
			btnReload.Visible = showNavigationControls;
			separator1.Visible = showNavigationControls;
			txtAddress.Visible = showNavigationControls;
		}

		private void InitializeButtonImages()
		{
			btnBack.Image = BrowserImages.icon_prev;
			btnForward.Image = BrowserImages.icon_forward;
			btnReload.Image = BrowserImages.icon_refresh;
			btnShowDesktop.Image = BrowserImages.icon_desktop;
			btnShowTablet.Image = BrowserImages.icon_tablet;
			btnShowPhone.Image = BrowserImages.icon_phone;
			btnOpenInBrowser.Image = BrowserImages.button_openbrowser;
			this.UpdateFullScreenButton();
		}

		/// <summary>
		/// This image is shown while the main form is already full screen, so a click on the button
		/// leaves that mode.
		/// </summary>
		private static readonly Image fromFullScreenImage = BrowserImages.icon_fullscreen_activ;
		private static readonly Image toFullScreenImage = BrowserImages.icon_fullscreen;

		private void UpdateFullScreenButton()
		{
			btnFullscreen.Image = mainForm.IsFullScreen ? fromFullScreenImage : toFullScreenImage;
		}

		public string Title { get; private set; }
		public event Action TitleChanged;
		private readonly IMainForm mainForm;
		private readonly IHtmlView htmlView;

		public Control CreateContentControl()
		{
			return this;
		}

		public void Navigate(string url)
		{
			htmlView.Load(url);
		}

		private IHtmlView CreateHtmlView()
		{
			var htmlView = mainForm.CreateHtmlView();
			// Back and Forward start disabled in the designer and are enabled only by these
			// notifications.
			htmlView.CanGoBackChanged += () => btnBack.Enabled = htmlView.CanGoBack;
			htmlView.CanGoForwardChanged += () => btnForward.Enabled = htmlView.CanGoForward;
			htmlView.AddressChanged += () => txtAddress.Text = htmlView.Address;
			htmlView.TitleChanged += () =>
			{
				Title = htmlView.Title;
				// Title is updated before listeners are raised, so they read the new value.
				if (TitleChanged != null)
					TitleChanged();
			};
			htmlView.FileDownload += () =>
			{
				const DownloadFileAction okAction = DownloadFileAction.OK;
				// Only the OpenInBrowser answer opens the current address externally, through the
				// same click handler as the toolbar button.
				if (Dialogs.AskInfo(@"Downloading files in the Modeler is not supported at this time. To use this functionality, please open the app in a browser.", okAction) == DownloadFileAction.OpenInBrowser)
					btnOpenInBrowser.PerformClick();
			};
			return htmlView;
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			htmlView.Back();
		}

		private void btnForward_Click(object sender, EventArgs e)
		{
			htmlView.Forward();
		}

		private void btnReload_Click(object sender, EventArgs e)
		{
			htmlView.Reload();
		}

		private void txtAddress_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifiers, so only a bare Enter navigates and Shift+Enter is
			// ignored. Suppressing the key press stops the Enter from being passed on to the text
			// box.
			if (!txtAddress.ReadOnly && e.KeyData == Keys.Return)
			{
				htmlView.Load(txtAddress.Text);
				e.SuppressKeyPress = true;
			}
		}

		private void btnShowDesktop_Click(object sender, EventArgs e)
		{
			BrowserTabPlugin.Instance.Show(DeviceType.Desktop);
		}

		private void btnShowTablet_Click(object sender, EventArgs e)
		{
			BrowserTabPlugin.Instance.Show(DeviceType.Tablet);
		}

		private void btnShowPhone_Click(object sender, EventArgs e)
		{
			BrowserTabPlugin.Instance.Show(DeviceType.Phone);
		}

		private void btnOpenInBrowser_Click(object sender, EventArgs e)
		{
			BrowserUtil.OpenUrl(htmlView.Address);
		}

		private void btnFullscreen_Click(object sender, EventArgs e)
		{
			mainForm.ToggleFullScreen();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			toolStrip = new ToolStripEx();
			btnBack = new ToolStripButton();
			btnForward = new ToolStripButton();
			btnReload = new ToolStripButton();
			separator1 = new ToolStripSeparator();
			btnShowDesktop = new ToolStripButton();
			btnShowTablet = new ToolStripButton();
			btnShowPhone = new ToolStripButton();
			txtAddress = new ToolStripTextBox();
			separator2 = new ToolStripSeparator();
			btnOpenInBrowser = new ToolStripButton();
			btnFullscreen = new ToolStripButton();
			panel = new Panel();
			toolStrip.SuspendLayout();
			this.SuspendLayout();

			toolStrip.ClickThrough = true;
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[]
			{
				btnBack,
				btnForward,
				btnReload,
				separator1,
				btnShowDesktop,
				btnShowTablet,
				btnShowPhone,
				txtAddress,
				separator2,
				btnOpenInBrowser,
				btnFullscreen
			});
			toolStrip.Location = new Point(0, 0);
			toolStrip.Name = "toolStrip";
			toolStrip.Size = new Size(942, 31);
			toolStrip.SuppressHighlighting = false;
			toolStrip.TabIndex = 0;
			toolStrip.Text = "toolStrip1";

			btnBack.AutoSize = false;
			btnBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnBack.Enabled = false;
			btnBack.ImageScaling = ToolStripItemImageScaling.None;
			btnBack.ImageTransparentColor = Color.Magenta;
			btnBack.Name = "btnBack";
			btnBack.Size = new Size(28, 28);
			btnBack.Text = "Back";
			btnBack.Click += btnBack_Click;

			btnForward.AutoSize = false;
			btnForward.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnForward.Enabled = false;
			btnForward.ImageScaling = ToolStripItemImageScaling.None;
			btnForward.ImageTransparentColor = Color.Magenta;
			btnForward.Name = "btnForward";
			btnForward.Size = new Size(28, 28);
			btnForward.Text = "Forward";
			btnForward.Click += btnForward_Click;

			btnReload.AutoSize = false;
			btnReload.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnReload.ImageScaling = ToolStripItemImageScaling.None;
			btnReload.ImageTransparentColor = Color.Magenta;
			btnReload.Name = "btnReload";
			btnReload.Size = new Size(28, 28);
			btnReload.Text = "Refresh";
			btnReload.Click += btnReload_Click;

			separator1.Name = "separator1";
			separator1.Size = new Size(6, 31);

			btnShowDesktop.AutoSize = false;
			btnShowDesktop.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnShowDesktop.ImageScaling = ToolStripItemImageScaling.None;
			btnShowDesktop.ImageTransparentColor = Color.Magenta;
			btnShowDesktop.Name = "btnShowDesktop";
			btnShowDesktop.Size = new Size(28, 28);
			btnShowDesktop.Text = "Show desktop client";
			btnShowDesktop.Click += btnShowDesktop_Click;

			btnShowTablet.AutoSize = false;
			btnShowTablet.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnShowTablet.ImageScaling = ToolStripItemImageScaling.None;
			btnShowTablet.ImageTransparentColor = Color.Magenta;
			btnShowTablet.Name = "btnShowTablet";
			btnShowTablet.Size = new Size(28, 28);
			btnShowTablet.Text = "Show tablet client";
			btnShowTablet.Click += btnShowTablet_Click;

			btnShowPhone.AutoSize = false;
			btnShowPhone.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnShowPhone.ImageScaling = ToolStripItemImageScaling.None;
			btnShowPhone.ImageTransparentColor = Color.Magenta;
			btnShowPhone.Name = "btnShowPhone";
			btnShowPhone.Size = new Size(28, 28);
			btnShowPhone.Text = "Show phone client";
			btnShowPhone.Click += btnShowPhone_Click;

			txtAddress.AutoSize = false;
			txtAddress.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtAddress.Name = "txtAddress";
			txtAddress.Size = new Size(400, 29);
			txtAddress.KeyDown += txtAddress_KeyDown;

			separator2.Name = "separator2";
			separator2.Size = new Size(6, 31);

			btnOpenInBrowser.AutoSize = false;
			btnOpenInBrowser.ForeColor = Color.DimGray;
			btnOpenInBrowser.ImageScaling = ToolStripItemImageScaling.None;
			btnOpenInBrowser.ImageTransparentColor = Color.Magenta;
			btnOpenInBrowser.Name = "btnOpenInBrowser";
			btnOpenInBrowser.Size = new Size(120, 28);
			btnOpenInBrowser.Text = "Open in browser";
			btnOpenInBrowser.TextImageRelation = TextImageRelation.TextBeforeImage;
			btnOpenInBrowser.Click += btnOpenInBrowser_Click;

			btnFullscreen.Alignment = ToolStripItemAlignment.Right;
			btnFullscreen.AutoSize = false;
			btnFullscreen.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnFullscreen.ImageScaling = ToolStripItemImageScaling.None;
			btnFullscreen.ImageTransparentColor = Color.Magenta;
			btnFullscreen.Name = "btnFullscreen";
			btnFullscreen.Size = new Size(28, 28);
			btnFullscreen.Text = "Fullscreen";
			btnFullscreen.Click += btnFullscreen_Click;

			panel.Dock = DockStyle.Fill;
			panel.Location = new Point(0, 31);
			panel.Name = "panel";
			panel.Size = new Size(942, 369);
			panel.TabIndex = 1;

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(panel);
			this.Controls.Add(toolStrip);
			this.Name = "BrowserControl";
			this.Size = new Size(942, 400);
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private ToolStripEx toolStrip;
		private ToolStripButton btnBack;
		private ToolStripButton btnForward;
		private ToolStripButton btnReload;
		private ToolStripButton btnShowDesktop;
		private ToolStripButton btnShowTablet;
		private ToolStripButton btnShowPhone;
		private ToolStripTextBox txtAddress;
		private ToolStripButton btnFullscreen;
		private Panel panel;
		private ToolStripButton btnOpenInBrowser;
		private ToolStripSeparator separator1;
		private ToolStripSeparator separator2;

		/// <summary>
		/// These are the possible answers from the download notice; any answer other than
		/// OpenInBrowser leaves the page as it is.
		/// </summary>
		enum DownloadFileAction
		{
			OK,
			[Description("Open in browser")]
			OpenInBrowser
		}
	}
}
