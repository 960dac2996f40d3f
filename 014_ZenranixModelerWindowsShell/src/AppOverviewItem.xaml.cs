/*
 * Renders one app summary card from an MxAppOverview and turns clicks on it into navigation. The
 * constructor copies the app's text, logo, review count and rating into the XAML elements. It then
 * fills the category, tag and publisher panels with link controls, subscribing to their click
 * events, and adds plain text items for pricing, type and downloads. Every click handler ends in
 * guiManager.EnterState with a new details state, so the handlers depend on the guiManager and app
 * fields set in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.AppStore.Windows.States;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class AppOverviewItem : UserControl
	{
		private readonly AppStoreGuiManager guiManager;
		private readonly MxAppOverview app;

		public AppOverviewItem(AppStoreGuiManager guiManager, MxAppOverview app, bool showCategories, bool showTags, bool showPublisher)
		{
			InitializeComponent();

			this.guiManager = guiManager;
			this.app = app;

			txtName.Text = app.Name;
			txtDescription.Text = app.Description;
		    imgLogo.Source = ImageUrlUtil.FromUrl(app.LogoUrl);
            // Singular only for exactly one: 1 gives "1 review", while 0 or 3 give "0 reviews" and
            // "3 reviews".
            txtNrOfReviews.Text = app.NumberOfReviews + " review" + (app.NumberOfReviews == 1 ? "" : "s");

		    privateIcon.Visibility = app.IsPrivate ? Visibility.Visible : Visibility.Collapsed;

            // The constructor makes only one of the six rating elements visible; any value outside
            // 1 to 5, such as 0 or 7, shows rating0.
            switch (app.Rating)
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

            if (showCategories)
			{
				var index = 0;
				foreach (var category in app.Subcategories)
				{
					// The second argument is true only for the final subcategory, so with three
					// subcategories the first two get a trailing comma from SubCategoryLinkItem
					// and the third does not.
					var categoryCntrl = new SubCategoryLinkItem(category, app.Subcategories.Count - 1 == index);
					categoryCntrl.OnClick += categoryCntrl_OnClick;
					pnlCategories.Children.Add(categoryCntrl);
					index++;
				}

				// index equals the number of links added, so zero means the list was empty and the
				// panel is hidden.
				if (index == 0)
				{
					pnlCategories.Visibility = Visibility.Collapsed;
				}
			}
			else
			{
				pnlCategories.Visibility = Visibility.Collapsed;
			}

			if (showTags)
			{
				var index = 0;
				foreach (var tag in app.Tags)
				{
					var tagCntrl = new TagLinkItem(tag);
					tagCntrl.OnClick += tagCntrl_OnClick;
					pnlTags.Children.Add(tagCntrl);
					// Separators go only between tags: three tags give tag, comma, tag, comma,
					// tag, which is five children in all.
					if (index < app.Tags.Count - 1)
					{
						var txtComma = new TextItem(guiManager, " , ");
						pnlTags.Children.Add(txtComma);
					}
					index++;
				}

				if (index == 0)
				{
					pnlTags.Visibility = Visibility.Collapsed;
				}
			}
			else
			{
				pnlTags.Visibility = Visibility.Collapsed;
			}

            if (showPublisher)
            {
                var publisherLink = new PublisherLinkItem(guiManager, app.PublisherType, app.PublisherNumber, app.PublisherName);
                publisherLink.OnClick += publisherLinkItem_OnClick;
                pnlPublisher.Children.Add(publisherLink);
            }
            else
            {
                pnlPublisher.Visibility = Visibility.Collapsed;
            }

		    // Pricing is shown through its enum caption, whereas type uses plain ToString and
		    // downloads shows the raw count.
		    var pricingItem = new TextItem(guiManager, EnumUtil.GetCaption(app.Pricing));
            pnlPricing.Children.Add(pricingItem);

            var typeItem = new TextItem(guiManager, app.Type.ToString());
            pnlType.Children.Add(typeItem);

            var downloadsItem = new TextItem(guiManager, app.NumberOfDownloads.ToString());
		    pnlDownloads.Children.Add(downloadsItem);
		}

        private void publisherLinkItem_OnClick(PublisherType publisherType, long publisherId)
        {
            guiManager.EnterState(new PublisherDetailsState(guiManager, publisherType, publisherId));
        }

        private void categoryCntrl_OnClick(MxSubcategory obj)
		{
			guiManager.EnterState(new SubcategoryDetailsState(guiManager, obj));
		}

		private void tagCntrl_OnClick(MxTag obj)
		{
			guiManager.EnterState(new TagDetailsState(guiManager, obj));
		}

		/// <summary>
		/// Shared by the logo, name and description click handlers.
		/// </summary>
		private void ShowDetails()
		{
			guiManager.EnterState(new AppDetailsState(guiManager, app.AppId));
		}

		private void imgLogo_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ShowDetails();
		}

		private void txtName_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ShowDetails();
		}

		private void txtDescription_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			ShowDetails();
		}

		private void readMoreButton_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			guiManager.EnterState(new AppDetailsState(guiManager, app.AppId));
		}
	}
}
