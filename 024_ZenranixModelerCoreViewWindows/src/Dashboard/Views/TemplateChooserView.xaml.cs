/*
 * Code-behind for the template chooser page. Pager and category clicks update the
 * TemplateChooserViewModel held in DataContext, while back and template clicks are raised as
 * events for the hosting control to handle. Each click handler checks that the clicked element's
 * DataContext has the expected type and ignores the click otherwise.
 */
using Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.Views
{
    public partial class TemplateChooserView : UserControl
    {
        public event Action BackToDashboardClicked;

        public event Action<NewAppTemplate> TemplateSelected;

        public TemplateChooserView()
        {
            InitializeComponent();

            DashboardControl.DisableFocusVisualStyle(this);
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if DataContext holds anything other
        /// than a TemplateChooserViewModel.
        /// </summary>
        private TemplateChooserViewModel ViewModel => (TemplateChooserViewModel)DataContext;

        private void OnBackToDashboardClicked(object sender, MouseButtonEventArgs e)
        {
            BackToDashboardClicked?.Invoke();
        }

        private void OnPagerItemClicked(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element && element.DataContext is PagerItem pagerItem)
            {
                ViewModel.SetActivePagerItem(pagerItem.Index);
            }
        }

        private void OnTemplateClicked(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element && element.DataContext is NewAppTemplate template)
            {
                // The view does not navigate by itself, and nothing happens unless a subscriber is
                // attached.
                TemplateSelected?.Invoke(template);
            }
        }

        private void OnCategoryClicked(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element && element.DataContext is Category category)
            {
                ViewModel.ActiveCategoryName = category.Name;
            }
        }
    }
}
