/*
 * Shows a horizontal bar with an icon, a status message and a "More info" button, taking its text,
 * colors and visibility from the view model. The constructor builds the controls once and applies
 * the current state. It then subscribes to the view model's StateChanged so that each change
 * re-reads every property. Every update goes through the GUI thread executor, so the controls are
 * touched there whatever thread raises the event. Disposing the bar also disposes the view model.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl.Status;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.VersionControl.View.Status.Conflicts;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Core.View.VersionControl
{
	internal class ConflictStatusBar : Panel
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly ConflictStatusBarViewModel viewModel;

		private StackLayout contentPanel;
		private readonly Label statusLabel = new Label();
		private readonly Button infoButton = new Button();

		public ConflictStatusBar(IGuiThreadExecutor guiThreadExecutor, ConflictStatusBarViewModel viewModel)
		{
			this.guiThreadExecutor = guiThreadExecutor;
			this.viewModel = viewModel;

			InitializeComponent();

			// The state is applied once before subscribing, so the bar is correct from the start
			// without waiting for the first change.
			UpdateState();
			viewModel.StateChanged += UpdateState;

			// The click goes straight to the view model, which opens the help page.
			infoButton.Click += viewModel.ShowMoreInfo;
		}

		private void InitializeComponent()
		{
			SuspendLayout();

			statusLabel.ID = "statusLabel";
			statusLabel.TextAlignment = TextAlignment.Left;
			statusLabel.VerticalAlignment = VerticalAlignment.Center;
			statusLabel.Text = statusLabel.Text;
			statusLabel.TextColor = viewModel.ActiveTextColor;
			statusLabel.Font = labelFont;
			statusLabel.Wrap = WrapMode.None;

			infoButton.ID = "infoButton";
			infoButton.Text = "More info";
			infoButton.TextColor = viewModel.ActiveTextColor;
			infoButton.TabIndex = 1;
			infoButton.Height = 20;

			contentPanel = new StackLayout(
				new StackLayoutItem(eyeIcon, HorizontalAlignment.Left),
				spacingPanel,
				new StackLayoutItem(statusLabel, HorizontalAlignment.Left, true),
				new StackLayoutItem(infoButton, HorizontalAlignment.Right)
			)
			{
				Orientation = Orientation.Horizontal,
				VerticalContentAlignment = VerticalAlignment.Center,
				Padding = contentPadding
			};

			Padding = borderPadding;
			Height = statusBarHeight;
			Content = contentPanel;

			ResumeLayout();
		}

		private void UpdateState()
		{
			guiThreadExecutor.Execute(() =>
			{
				SuspendLayout();

				statusLabel.Text = viewModel.StateDescription;
				// The inner panel and the outer panel get different colors. The outer panel's
				// one-pixel vertical padding lets its color show as a thin border above and below.
				contentPanel.BackgroundColor = viewModel.ActiveBackgroundColor;
				BackgroundColor = viewModel.ActiveBorderColor;

				// The bar is hidden whenever the state is None, so the empty description for that
				// state is never seen.
				Visible = viewModel.ShowStatusBar;
				ResumeLayout();
			});
		}

		protected override void Dispose(bool disposing)
		{
			// The view model is owned by the bar. Disposing it also detaches it from its listener
			// and disposes that listener.
			viewModel.Dispose();
			base.Dispose(disposing);
		}

		private static readonly int statusBarHeight = 28;
		private static readonly Font labelFont = new Font(SystemFont.Default, 9);
		private static readonly Padding borderPadding = new Padding(0, 1);
		private static readonly Padding contentPadding = new Padding(8, 2);
		/// <summary>
		/// Instance field initializers run before the constructor body, so these controls already
		/// exist when InitializeComponent places them.
		/// </summary>
		private readonly Panel spacingPanel = new Panel() {Width = 8};
		private readonly ImageView eyeIcon = new ImageView() {Image = EtoIcons.Eye, Width = 16, Height = 16};
	}
}
