/*
 * Shows a titled message with an icon and a hidden details box that the Details button toggles.
 * When collapsed, the window height is pinned to the designer height; when expanded, it can be
 * resized taller, and that height is kept for the next expansion. Copy details places the text on
 * the clipboard and ignores clipboard errors.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility {
	
	public partial class DetailsForm : Form
	{
		private bool showDetails;
		private int expandedHeight;
		private readonly int collapsedHeight;
		private readonly int minimumWidth;
		private readonly int maximumWidth;
		/// <summary>
		/// Extra height added on the first expansion, and the least extra height allowed while
		/// expanded.
		/// </summary>
		private const int INITIAL_EXPAND = 131;
		private readonly Icon icon;
		
		public DetailsForm()
		{
			InitializeComponent();
			
			collapsedHeight = Height;
			expandedHeight = Height + INITIAL_EXPAND;
			
			minimumWidth = MinimumSize.Width;
			maximumWidth = MaximumSize.Width;
		}
		
		public DetailsForm( string title, string message, string details, Icon icon ) : this() 
		{
			Text = title;
			lblMessage.Text = message;
			txtDetails.Text = details;
			this.icon = icon;
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			
			e.Graphics.DrawIcon( icon, new Rectangle( pnlIcon.Location, new Size( 32, 32 ) ) );
		}
		
		void btnDetails_Click( object sender, System.EventArgs e )
		{
			showDetails = !showDetails;
			if ( showDetails ) {
				MinimumSize = new Size( minimumWidth, collapsedHeight + INITIAL_EXPAND );
				// A zero maximum size lifts the limit so the expanded form can grow.
				MaximumSize = new Size( 0, 0 );
				txtDetails.Visible = true;
				Height = expandedHeight;
				btnDetails.Text = "Details <<";
				txtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			} else {
				txtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				// Remembers the current height so the next expansion restores it.
				expandedHeight = Height;
				MinimumSize = new Size( minimumWidth, collapsedHeight );
				MaximumSize = new Size( maximumWidth, collapsedHeight );
				txtDetails.Visible = false;
				Height = collapsedHeight;
				btnDetails.Text = "Details >>";
			}
		}
		
		void btnCopyDetails_Click( object sender, System.EventArgs e )
		{
			try {
				Clipboard.SetDataObject( txtDetails.Text, true );
			} 
			catch ( ExternalException ) {}
		}
	}
}
