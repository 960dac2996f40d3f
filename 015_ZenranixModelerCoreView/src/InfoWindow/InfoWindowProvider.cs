using System;
using System.Collections.Generic;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Core.View.InfoWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.InfoWindow
{
    public class InfoWindowProvider
    {
        private const int LABELS_LEFT_MARGIN = 15;
        private const int LABELS_TOP_MARGIN = 270;

        private readonly Window window;

        /// <summary>
        /// A hard cast, so it throws if the DataContext is ever something other than an
        /// IInfoWindowViewModel.
        /// </summary>
        private IInfoWindowViewModel ViewModel => (IInfoWindowViewModel)window.DataContext;

        /// <summary>
        /// Set only by a press inside this window. A mouse-up without an earlier press here, such
        /// as the release of the click that opened the window, therefore does not close it.
        /// </summary>
        private bool mouseDownReceived;

        #region widgets

        private PixelLayout mainLayout;
        private StackLayout textLayout;
        private StackLayout linksLayout;
        private ImageView imageView;

        #endregion

        /// <summary>
        /// Returns the form without showing it; the caller decides how to show it.
        /// </summary>
        public static Form Create(IInfoWindowViewModel viewModel)
        {
            var window = new Form();

            new InfoWindowProvider(window).Init(viewModel);

            return window;
        }

        public static void ShowModal(IInfoWindowViewModel viewModel, Window owner)
        {
            // The using block disposes the dialog once ShowModal returns, after the window has
            // closed.
            using (var dialog = new TransparentDialog())
            {
                new InfoWindowProvider(dialog).Init(viewModel);
                if (owner != null)
                {
                    dialog.Owner = owner;
                }

                dialog.ShowModal();
            }
        }

        protected InfoWindowProvider(Window infoWindow)
        {
            this.window = infoWindow;
        }

        /// <summary>
        /// The order matters. Widgets must exist before the DataContext is set, because
        /// DataContextChanged fills linksLayout. The handlers are attached before the assignment so
        /// that this first change is seen. A null view model throws only after the handlers are in
        /// place.
        /// </summary>
        protected void Init(IInfoWindowViewModel viewModel)
        {
            InitializeComponent();

            // Location is set after load only on macOS. On other platforms it stays with whatever
            // the window does by default.
            if (EtoEnvironment.Platform.IsMac)
            {
                this.window.LoadComplete += (s, e) => SetWindowLocation();
            }

            this.window.DataContextChanged += (s, e) => OnDataContextChanged();
            this.window.MouseDown += (s, e) => OnMouseDown(e);
            this.window.MouseUp += (s, e) => OnMouseUp(e);
            this.window.KeyDown += (s, e) => OnKeyDown(e);

            this.window.DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        private void OnMouseDown(MouseEventArgs e)
        {
            mouseDownReceived = true;

            e.Handled = true;
        }

        private void OnMouseUp(MouseEventArgs e)
        {
            e.Handled = true;

            // Both a press in this window and AllowClose are needed. The splash screen returns
            // false, so clicks never close it.
            if (mouseDownReceived && ViewModel.AllowClose)
            {
                this.window.Close();
            }
        }

        private void OnKeyDown(KeyEventArgs e)
        {
            // A bare Ctrl or Alt press is ignored, so a modifier alone never closes the window.
            // Any other key is marked handled and closes it when AllowClose is true.
            if (e.Key == Keys.Control || e.Key == Keys.Alt)
            {
                return;
            }

            e.Handled = true;
            if (ViewModel.AllowClose)
            {
                this.window.Close();
            }
        }

        private void OnDataContextChanged()
        {
            // The links row is rebuilt from scratch on every DataContext change, so items from an
            // earlier view model do not pile up.
            linksLayout.Items.Clear();
            linksLayout.Items.AddRange(GetLinks(ViewModel));
        }

        private void SetWindowLocation()
        {
            // Centers on the screen's working area when asked. Otherwise it centers on the owner's
            // bounds. With neither, the location is left unchanged.
            if (ViewModel.ShowCenterScreen)
            {
                this.window.Location = Rectangle.FromCenter((Point)this.window.Screen.WorkingArea.Center, this.window.ClientSize).Location;
            }
            else if (this.window.Owner != null)
            {
                this.window.Location = Rectangle.FromCenter(this.window.Owner.Bounds.Center, this.window.ClientSize).Location;
            }
        }

        /// <summary>
        /// Interleaves separator labels between the links. Three links yield link, "|", link, "|",
        /// link, which is five items, with no separator after the last one. No links yield nothing.
        /// </summary>
        private static IEnumerable<StackLayoutItem> GetLinks(IInfoWindowViewModel viewModel)
        {
            for (var i = 0; i < viewModel.Links.Count; i++)
            {
                var link = viewModel.Links[i];
                yield return new StackLayoutItem(CreateLink(link.Key, link.Value), false);

                if (i >= viewModel.Links.Count - 1) continue;
                yield return new StackLayoutItem(CreateLink("|", null), false);
            }
        }

        private void InitializeComponent()
        {
            this.window.WindowStyle = WindowStyle.None;
            this.window.ShowInTaskbar = false;
            this.window.Style = "InfoWindowStyle";
            this.window.Resizable = false;

            mainLayout = new PixelLayout();

            textLayout = new StackLayout
            {
                Orientation = Orientation.Vertical
            };

            linksLayout = new StackLayout
            {
                Orientation = Orientation.Horizontal
            };

            AddImage();
            AddLabels();

            this.window.Content = mainLayout;
        }

        private void AddImage()
        {
            imageView = new ImageView();

            imageView.BindDataContext(iv => iv.Image, (IInfoWindowViewModel model) => model.BackgroundImage, DualBindingMode.OneWay);
            // The image is shown at half the bitmap's pixel size; a 1000×600 bitmap is displayed
            // at 500×300.
            imageView.BindDataContext(iv => iv.Width, (IInfoWindowViewModel model) => model.BackgroundImage.Width / 2, DualBindingMode.OneWay);
            imageView.BindDataContext(iv => iv.Height, (IInfoWindowViewModel model) => model.BackgroundImage.Height / 2, DualBindingMode.OneWay);

            mainLayout.Add(imageView, 0, 0);
        }

        private void AddLabels()
        {
            // Layout is suspended while the labels and the links row are added, then resumed once.
            this.textLayout.SuspendLayout();

            // The literal text is only a placeholder until the DataContext binding supplies
            // "Version" plus the view model's Version.
            CreateLabel("Version A.B.C (build DEFGH)")
                .TextBinding.BindDataContext((IInfoWindowViewModel vm) => $"Version {vm.Version}", DualBindingMode.OneWay);

            CreateLabel("Copyright © XXXX-YYYY Zenranix.")
                .TextBinding.BindDataContext((IInfoWindowViewModel vm) => $"Copyright © {vm.CopyrightYearFrom}-{vm.CopyrightYearTo} Zenranix.", DualBindingMode.OneWay);

            CreateLabel("All rights reserved.");
            // The links row goes last in the vertical stack, under the three labels.
            textLayout.Items.Add(this.linksLayout);

            this.textLayout.ResumeLayout();

            // The text stack sits at pixel offset (15, 270) of the same PixelLayout whose origin
            // holds the image, so it is drawn over the image.
            this.mainLayout.Add(textLayout, LABELS_LEFT_MARGIN, LABELS_TOP_MARGIN);
        }

        private Label CreateLabel(string text)
        {
            var label = new Label { Text = text, Style = "InfoWindowLabelStyle" };
            this.textLayout.Items.Add(label);
            return label;
        }

        /// <summary>
        /// A null action gives a plain, non-clickable label, which is how GetLinks makes its "|"
        /// separators. Otherwise a LinkButton runs the action through a Command. Either way the
        /// control is wrapped in a panel with 5 pixels of right padding for spacing.
        /// </summary>
        internal static Control CreateLink(string text, Action action)
        {
            Control control;
            if (action == null)
            {
                control = new Label { Text = text, Style = "InfoWindowLabelStyle" };
            }
            else
            {
                var command = new Command((s, e) => action());
                control = new LinkButton { Text = text, Command = command, Style = "InfoWindowLabelStyle" };
            }

            return new Panel { Content = control, Padding = new Padding(0, 0, 5, 0) };
        }
    }
}
