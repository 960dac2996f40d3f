/*
 * Shows one category name above a panel of HomeSubCategory controls and passes clicks on either to
 * its owner as events. The owner calls Highlight, Dehighlight and Collapse to restyle it when the
 * selection changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class HomeCategory : UserControl
	{
		private AppStoreGuiManager guiManager;
	    private readonly MxCategory category;

		public event Action<MxCategory> OnCategoryClick;
		public event Action<MxSubcategory> OnSubCategoryClick;

		public HomeCategory(AppStoreGuiManager guiManager, MxCategory category)
		{
			InitializeComponent();

		    this.category = category;
			txtName.Text = category.Name;

			this.guiManager = guiManager;

			foreach (var c in category.SubCategories)
			{
				var control = new HomeSubCategory(this, c);
				control.OnClick += subControl_OnClick;
				subPanel.Children.Add(control);
			}
		}

        public MxCategory Category
        {
            get { return category; }
        }

		private void subControl_OnClick(MxSubcategory obj)
		{
			// Nothing is raised when nobody has subscribed.
			if (OnSubCategoryClick != null)
			{
				OnSubCategoryClick(obj);
			}
		}

		public void Collapse()
		{
			subPanel.Visibility = Visibility.Collapsed;
		}

		private void txtName_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (OnCategoryClick != null)
			{
				OnCategoryClick(category);
			}

			// The panel opens only when there are subcategories, and only after the click event
			// has been raised.
			if (category.SubCategories.Count > 0)
			{
				subPanel.Visibility = Visibility.Visible;
			}
		}

		public void Dehighlight()
		{
			txtName.FontWeight = FontWeights.Normal;
			// The cast holds because the constructor adds only HomeSubCategory controls to
			// subPanel.
			foreach (var child in subPanel.Children.Cast<HomeSubCategory>())
			{
				child.Dehighlight();
			}
		}
		public void Highlight()
		{
			txtName.FontWeight = FontWeights.Bold;
		}

		/// <summary>
		/// Bolds only the matching children and leaves the others as they are, so callers
		/// dehighlight first.
		/// </summary>
		public void Highlight(MxSubcategory category)
		{
			foreach (var child in subPanel.Children.Cast<HomeSubCategory>())
			{
				if (child.Subcategory.Equals(category))
				{
					child.Highlight();
				}
			}
		}
	}
}
