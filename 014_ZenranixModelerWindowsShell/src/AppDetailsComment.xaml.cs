/*
 * Shows one review: the constructor copies text and author into the view, hides the text block
 * when the text is empty, and reveals one of six rating images. Clicking the text toggles its
 * height cap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class AppDetailsComment : UserControl
	{
		private readonly AppStoreGuiManager guiManager;

		private MxReview comment;
		/// <summary>
		/// Starts true, so the first click lifts the cap and the next restores 50.
		/// </summary>
		private bool collapsed = true;

		public AppDetailsComment(AppStoreGuiManager guiManager, MxReview comment)
		{
			InitializeComponent();

			this.guiManager = guiManager;
			this.comment = comment;

			if (comment.Text == "")
				txtText.Visibility = Visibility.Hidden;

			txtText.Text = comment.Text;
			txtAuthor.Text = comment.Author;

			// Ratings outside 1 to 5, such as 0 or 7, fall to default and show rating0.
			switch (comment.Rating)
			{
				case 1:
					rating1.Visibility = Visibility.Visible;
					break;
				case 2:
					rating2.Visibility = Visibility.Visible;
					break;
				case 3:
					rating3.Visibility = Visibility.Visible;
					break;
				case 4:
					rating4.Visibility = Visibility.Visible;
					break;
				case 5:
					rating5.Visibility = Visibility.Visible;
					break;
				default:
					rating0.Visibility = Visibility.Visible;
					break;
            }
		}

		private void txtComment_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (collapsed)
				txtText.MaxHeight = int.MaxValue;
			else
				txtText.MaxHeight = 50;
			collapsed = !collapsed;
		}

	}
}
