/*
 * Shows a subcategory name as a link in a comma-separated list and raises OnClick with that
 * subcategory when the name is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class SubCategoryLinkItem : UserControl
	{
		private readonly MxSubcategory subCategory;

		public event Action<MxSubcategory> OnClick;

		public SubCategoryLinkItem(MxSubcategory subCategory, bool isLast)
		{
			InitializeComponent();

			this.subCategory = subCategory;

			// Only the last item leaves out the ", " separator.
			if (isLast)
			{
				txtName.Text = subCategory.Name;
			}
			else
			{
				txtName.Text = subCategory.Name + ", ";
			}
		}

		private void txtName_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (OnClick != null)
			{
				OnClick(subCategory);
			}
		}
	}
}
