/*
 * Shows a subcategory name and raises OnClick with that subcategory when the name is clicked.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class AppDetailsSubCategory : UserControl
	{
		private readonly MxSubcategory subCategory;

		public AppDetailsSubCategory(MxSubcategory subCategory, bool isLast)
		{
			InitializeComponent();

			this.subCategory = subCategory;

			// Every entry but the last gets a trailing ", " so a row of them reads as a
			// comma-separated list.
			if (isLast)
				txtName.Text = subCategory.Name;
			else
				txtName.Text = subCategory.Name + ", ";
		}

		private void txtName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// With no subscriber the click does nothing.
			if (OnClick != null)
				OnClick(subCategory);
		}

		public event Action<MxSubcategory> OnClick;
	}
}
