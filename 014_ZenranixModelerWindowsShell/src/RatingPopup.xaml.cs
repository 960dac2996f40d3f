/*
 * Collects a one-to-five star rating and review text. Hovering a star previews that many gold
 * stars, leaving restores the stored rating, and clicking a star stores it. OK requires a rating
 * and, for 1 or 5, non-empty text; only then are ReviewText and DialogResult set before the window
 * closes.
 */
using System.Windows;
using System.Windows.Input;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class RatingPopup : Window
	{
		/// <summary>
		/// Zero means no star chosen yet; only the constructor and the star clicks change it.
		/// </summary>
		private int rating;

		public int Rating
		{
			get { return rating; }
		}

		public string ReviewText { get; private set; }

		public RatingPopup()
		{
			InitializeComponent();
			txtReview.Focus();
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the controls exist and the review box has
		/// focus before the rating is drawn and the text is filled.
		/// </summary>
		public RatingPopup(int rating, string review) : this()
		{
			this.rating = rating;
			VisualizeRating(rating);
			txtReview.Text = review;
		}

		/// <summary>
		/// Each hover handler first resets all five stars to silver, since a RateN call only turns
		/// stars gold and never back.
		/// </summary>
		private void star1_MouseMove(object sender, MouseEventArgs e)
		{
			NoRating();
			Rate1();
		}

		private void star2_MouseMove(object sender, MouseEventArgs e)
		{
			NoRating();
			Rate2();
		}

		private void star3_MouseMove(object sender, MouseEventArgs e)
		{
			NoRating();
			Rate3();
		}

		private void star4_MouseMove(object sender, MouseEventArgs e)
		{
			NoRating();
			Rate4();
		}

		private void star5_MouseMove(object sender, MouseEventArgs e)
		{
			NoRating();
			Rate5();
		}

		private void Rate1()
		{
			star1gold.Visibility = Visibility.Visible;
			star1silver.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Each RateN lights its own star and then calls the one below, so Rate3 turns stars 3, 2
		/// and 1 gold.
		/// </summary>
		private void Rate2()
		{
			star2gold.Visibility = Visibility.Visible;
			star2silver.Visibility = Visibility.Hidden;
			Rate1();
		}

		private void Rate3()
		{
			star3gold.Visibility = Visibility.Visible;
			star3silver.Visibility = Visibility.Hidden;
			Rate2();
		}

		private void Rate4()
		{
			star4gold.Visibility = Visibility.Visible;
			star4silver.Visibility = Visibility.Hidden;
			Rate3();
		}

		private void Rate5()
		{
			star5gold.Visibility = Visibility.Visible;
			star5silver.Visibility = Visibility.Hidden;
			Rate4();
		}

		/// <summary>
		/// Draws on top of the current state, so callers reset first. Values outside 1 to 5,
		/// including 0, light nothing.
		/// </summary>
		private void VisualizeRating(int ratingViz)
		{
			if (ratingViz == 1)
				Rate1();
			if (ratingViz == 2)
				Rate2();
			if (ratingViz == 3)
				Rate3();
			if (ratingViz == 4)
				Rate4();
			if (ratingViz == 5)
				Rate5();
		}

		/// <summary>
		/// Discards the hover preview and redraws the stored rating, e.g. all silver if nothing was
		/// clicked.
		/// </summary>
		private void stargold_MouseLeave(object sender, MouseEventArgs e)
		{
			NoRating();
			VisualizeRating(rating);
		}

		private void NoRating()
		{
			star1gold.Visibility = Visibility.Hidden;
			star1silver.Visibility = Visibility.Visible;
			star2gold.Visibility = Visibility.Hidden;
			star2silver.Visibility = Visibility.Visible;
			star3gold.Visibility = Visibility.Hidden;
			star3silver.Visibility = Visibility.Visible;
			star4gold.Visibility = Visibility.Hidden;
			star4silver.Visibility = Visibility.Visible;
			star5gold.Visibility = Visibility.Hidden;
			star5silver.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Clicks only store the value; the gold stars already on screen come from the hover that
		/// preceded the click.
		/// </summary>
		private void star1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			rating = 1;
		}

		private void star2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			rating = 2;
		}

		private void star3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			rating = 3;
		}

		private void star4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			rating = 4;
		}

		private void star5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			rating = 5;
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			if (rating == 0)
			{

				Dialogs.Warning("Please select a rating.");

				return;
			}

			// Extreme ratings need a written review; ratings 2 to 4 may have empty text.
			if ((rating == 1 || rating == 5))
			{
				if (txtReview.Text == "")
				{
					Dialogs.Warning("A rating of 1 or 5 requires a review.");
					return;
				}
			}

			// ReviewText is set only once validation passes, so a cancelled dialog leaves it null.
			ReviewText = txtReview.Text;

			DialogResult = true;
			Close();
		}
	}
}
