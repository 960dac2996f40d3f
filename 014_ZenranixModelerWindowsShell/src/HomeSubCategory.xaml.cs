/*
 * Shows one subcategory name as a clickable entry. Clicking the name raises OnClick with the
 * subcategory it was built for. Highlight and Dehighlight switch the name between bold and normal
 * weight, so a caller can mark the selected entry.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Interaction logic for HomeSubCategory.xaml
    /// </summary>
    public partial class HomeSubCategory : UserControl
    {
        private HomeCategory container;
        private readonly MxSubcategory subCategory;

        /// <summary>
        /// Raised with the bound subcategory on a left mouse press over the name; nothing happens
        /// when there are no subscribers.
        /// </summary>
        public event Action<MxSubcategory> OnClick;

        public HomeSubCategory(HomeCategory container, MxSubcategory subCategory)
        {
            InitializeComponent();
            this.subCategory = subCategory;
            txtName.Text = subCategory.Name;
            this.container = container;
        }

        public MxSubcategory Subcategory
        {
            get { return subCategory; }
        }

        private void txtName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (OnClick != null)
            {
                OnClick(subCategory);
            }
        }

        public void Dehighlight()
        {
            txtName.FontWeight = System.Windows.FontWeights.Normal;
        }

        public void Highlight()
        {
            txtName.FontWeight = System.Windows.FontWeights.Bold;
        }
    }
}
