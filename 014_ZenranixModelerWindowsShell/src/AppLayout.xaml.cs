namespace Zenranix.Modeler.WindowsShell
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Gui;

    using WForms = System.Windows.Forms;

    /// <summary>
    /// Interaction logic for AppLayout.xaml
    /// </summary>
    public partial class AppLayout : UserControl, IEquatable<AppLayout>
    {
        /// <summary>
        /// The _mx app overview
        /// </summary>
        private readonly MxAppOverview _mxAppOverview;

        /// <summary>
        /// The layout container
        /// </summary>
        private readonly ScrollContainer<AppLayout, MxAppOverview> _layoutContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppLayout"/> class.
        /// </summary>
        /// <param name="layoutContainer">The parent.</param>
        /// <param name="appOverview">The mx app overview.</param>
        public AppLayout(ScrollContainer<AppLayout, MxAppOverview> layoutContainer, MxAppOverview appOverview, bool showPreview = true, bool showDetails = true)
        {
            // One tile in a ScrollContainer; selecting, highlighting and equality all go through
            // the owning container and the overview's AppId.
            this.InitializeComponent();
            this._layoutContainer = layoutContainer;
            this._mxAppOverview = appOverview;
            this.txtName.Text = appOverview.Name;
            
            // An in-memory Logo wins over LogoUrl; the blank layout tile supplies a Logo and has
            // an empty LogoUrl.
            this.appImage.Source = appOverview.Logo ?? ImageUrlUtil.FromUrl(appOverview.LogoUrl);

            // Shows the small icon only for private apps, and collapses it otherwise so the name
            // text can take the space.
            privateIcon.Visibility = appOverview.IsPrivate ? Visibility.Visible : Visibility.Collapsed;

            // Collapsed rather than hidden, so a tile without Preview or Details does not keep
            // space for the missing link.
            if (!showPreview)
            {
                this.preview.Visibility = Visibility.Collapsed;
            }

            if (!showDetails)
            {
                this.details.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets the mx app overview.
        /// </summary>
        /// <value>
        /// The mx app overview.
        /// </value>
        public MxAppOverview MxAppOverview
        {
            get { return this._mxAppOverview; }
        }

        /// <summary>
        /// Handles the MouseDown event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The container owns selection, so clicking a tile repaints every border and may
            // scroll the strip to show the tile.
            this._layoutContainer.SelectChild(this);
        }

        /// <summary>
        /// Handles MouseEnter on the UserControl by setting an enclosing dark-gray 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AppLayout_OnMouseEnter(object sender, MouseEventArgs e)
        {
            this._layoutContainer.Highlight(this);
        }

        /// <summary>
        /// Handles MouseLeave on the UserControl by setting a 1px light-gray border
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AppLayout_OnMouseLeave(object sender, MouseEventArgs e)
        {
            // Clears the hover for the whole container, not just this tile; the selected tile
            // keeps its dark-blue border.
            this._layoutContainer.UnHighlight();
        }

        /// <summary>
        /// Preview_s the on mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Preview_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var cursorPosition = WForms.Control.MousePosition;

            // The popup is made 600 wide and centred horizontally on the cursor, with its top 100
            // above it; cursor at (800,500) gives Left 500, Top 400. WinForms screen coordinates
            // are used as WPF units, so on scaled displays the popup can land off-centre.
            var layoutPopup = new LayoutPopup(this.MxAppOverview.AppId, 600);
            layoutPopup.Left = cursorPosition.X - layoutPopup.Width / 2;
            layoutPopup.Top = cursorPosition.Y - 100;

            // Modal over the main form, so the strip does not react until the preview closes.
            WpfUtil.ShowDialog(Dialogs.MainForm, layoutPopup);
        }

        /// <summary>
        /// Carts the on mouse down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Cart_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            WindowsModeler.Container.ShowAppStoreApp(_mxAppOverview.AppId);
        }

        #region IEquatable<AppLayout> Members

        /// <summary>
        /// Tiles are equal when their AppIds match ordinally, so a tile rebuilt after a refresh
        /// still matches the old selection. Object.Equals and GetHashCode are not overridden, so
        /// Contains and Except on tiles still compare references.
        /// </summary>
        public bool Equals(AppLayout other)
        {
            return other != null && string.CompareOrdinal(this._mxAppOverview.AppId, other._mxAppOverview.AppId) == 0;
        }

        #endregion
    }
}
