/*
 * A clickable subcategory name in a comma-separated list. A click raises OnClick with this
 * subcategory.
 */
using System;
using System.Windows.Input;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class AppDetailsSubCategory
    {
        public event Action<MxSubcategory> OnClick;

        private readonly MxSubcategory subCategory;

        public AppDetailsSubCategory(MxSubcategory subCategory, bool isLast)
        {
            InitializeComponent();

            this.subCategory = subCategory;

            // Only the last entry lacks a trailing ", ", so A, B and C read "A, B, C".
            if (isLast)
            {
                txtName.Text = subCategory.Name;
            }
            else
            {
                txtName.Text = subCategory.Name + ", ";
            }
        }

        private void txtName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnClick?.Invoke(subCategory);
        }
    }
}
