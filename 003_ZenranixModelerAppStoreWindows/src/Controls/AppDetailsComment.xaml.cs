/*
 * Shows one review: its text, its author and one star image chosen by rating. Clicking the text
 * switches it between a height-capped view and full height. Both constructor arguments are kept in
 * fields.
 */
using System.Windows;
using System.Windows.Input;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class AppDetailsComment
    {
        private readonly AppStoreGuiManager guiManager;
        private readonly MxReview comment;
        private bool collapsed = true;

        public AppDetailsComment(AppStoreGuiManager guiManager, MxReview comment)
        {
            InitializeComponent();

            this.guiManager = guiManager;
            this.comment = comment;

            // Only an exactly empty string hides the text block; a null Text does not equal "" and
            // leaves it visible.
            if (comment.Text == "")
            {
                txtText.Visibility = Visibility.Collapsed;
            }

            txtText.Text = comment.Text;
            txtAuthor.Text = comment.Author;

            // Each rating from 1 to 5 reveals its own element. Any other value, such as 0 or 7,
            // falls to rating0.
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

        /// <summary>
        /// collapsed starts true, so the first click lifts the cap to int.MaxValue and the second
        /// click sets it back to 50.
        /// </summary>
        private void txtComment_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (collapsed)
            {
                txtText.MaxHeight = int.MaxValue;
            }
            else
            {
                txtText.MaxHeight = 50;
            }
            collapsed = !collapsed;
        }
    }
}
