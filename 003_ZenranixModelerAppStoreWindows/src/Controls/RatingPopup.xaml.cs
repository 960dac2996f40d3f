/*
 * Dialog for picking one to five stars and writing a review. Hovering lights gold stars up to the
 * pointer, and leaving them redraws the committed rating. A click commits a rating. OK checks that
 * a rating was chosen and that a rating of 1 or 5 has text. It then stores the text and closes
 * with DialogResult true, and callers read Rating and ReviewText after that.
 */
using System.Windows;
using System.Windows.Input;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class RatingPopup
    {
        /// <summary>
        /// 0 means no rating chosen yet. Only the constructor and the star clicks change it.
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

            // Focus is requested in the constructor, before the window is shown.
            txtReview.Focus();
        }

        /// <summary>
        /// Preloads an earlier review, so rating 3 shows three gold stars and the old text at once.
        /// </summary>
        public RatingPopup(int rating, string review) : this()
        {
            this.rating = rating;
            VisualizeRating(rating);
            txtReview.Text = review;
        }

        /// <summary>
        /// Every hover handler first resets all stars to silver. Without that, moving from star 4
        /// to star 2 would leave stars 3 and 4 gold.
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
            star1gold.Visibility = System.Windows.Visibility.Visible;
            star1silver.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Each RateN lights star N and then calls the one below it, so Rate3 lights stars 3, 2 and
        /// 1.
        /// </summary>
        private void Rate2()
        {
            star2gold.Visibility = System.Windows.Visibility.Visible;
            star2silver.Visibility = System.Windows.Visibility.Collapsed;

            Rate1();
        }

        private void Rate3()
        {
            star3gold.Visibility = System.Windows.Visibility.Visible;
            star3silver.Visibility = System.Windows.Visibility.Collapsed;

            Rate2();
        }

        private void Rate4()
        {
            star4gold.Visibility = System.Windows.Visibility.Visible;
            star4silver.Visibility = System.Windows.Visibility.Collapsed;

            Rate3();
        }

        private void Rate5()
        {
            star5gold.Visibility = System.Windows.Visibility.Visible;
            star5silver.Visibility = System.Windows.Visibility.Collapsed;

            Rate4();
        }

        /// <summary>
        /// Values outside 1 to 5, including 0, draw nothing, so callers clear the stars with
        /// NoRating first.
        /// </summary>
        private void VisualizeRating(int ratingViz)
        {
            if (ratingViz == 1)
            {
                Rate1();
            }
            else if (ratingViz == 2)
            {
                Rate2();
            }
            else if (ratingViz == 3)
            {
                Rate3();
            }
            else if (ratingViz == 4)
            {
                Rate4();
            }
            else if (ratingViz == 5)
            {
                Rate5();
            }
        }

        /// <summary>
        /// Drops the hover preview and shows the committed rating again.
        /// </summary>
        private void stargold_MouseLeave(object sender, MouseEventArgs e)
        {
            NoRating();
            VisualizeRating(rating);
        }

        private void NoRating()
        {
            star1gold.Visibility = System.Windows.Visibility.Collapsed;
            star1silver.Visibility = System.Windows.Visibility.Visible;

            star2gold.Visibility = System.Windows.Visibility.Collapsed;
            star2silver.Visibility = System.Windows.Visibility.Visible;

            star3gold.Visibility = System.Windows.Visibility.Collapsed;
            star3silver.Visibility = System.Windows.Visibility.Visible;

            star4gold.Visibility = System.Windows.Visibility.Collapsed;
            star4silver.Visibility = System.Windows.Visibility.Visible;

            star5gold.Visibility = System.Windows.Visibility.Collapsed;
            star5silver.Visibility = System.Windows.Visibility.Visible;
        }

        //rating MouseLeftButtonDown
        private void star1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click only stores the value; the stars already show it from the hover, and
            // MouseLeave redraws from it.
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
            // With no star clicked, a warning appears and the dialog stays open.
            if (rating == 0)
            {
                Dialogs.Warning("Please select a rating.");
                return;
            }

            // Only an exactly empty string fails, so a rating of 3 with no text passes, as does a
            // rating of 5 with only spaces.
            if ((rating == 1 || rating == 5) && txtReview.Text == "")
            {
                Dialogs.Warning("A rating of 1 or 5 requires a review.");
                return;
            }

            // ReviewText is set only here, so it stays null if the window closes any other way.
            ReviewText = txtReview.Text;

            DialogResult = true;
            Close();
        }
    }
}
