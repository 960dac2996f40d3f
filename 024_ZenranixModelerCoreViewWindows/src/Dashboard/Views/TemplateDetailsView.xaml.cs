/*
 * Code-behind for the template details page. When the user chooses to use a template, it turns the
 * NewAppTemplate held by its TemplateDetailsViewModel into an AppTemplate and raises it through
 * TemplateActivated. Going back is reported through BackToTemplateChooserClicked rather than
 * handled here.
 */
using Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels;
using Zenranix.Modeler.ProjectHandling.Creators;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.Views
{
    public partial class TemplateDetailsView : UserControl
    {
        public event Action BackToTemplateChooserClicked;

        public event Action<AppTemplate> TemplateActivated;

        public TemplateDetailsView()
        {
            InitializeComponent();

            DashboardControl.DisableFocusVisualStyle(this);
        }

        private TemplateDetailsViewModel ViewModel => (TemplateDetailsViewModel)DataContext;

        private void OnBackToTemplatesClicked(object sender, MouseButtonEventArgs e)
        {
            BackToTemplateChooserClicked?.Invoke();
        }

        private void OnUseThisTemplateClicked(object sender, RoutedEventArgs e)
        {
            var template = ViewModel.Template;

            // Blank templates use their starting point's template when there is one, else
            // AppTemplate.Blank. App-store templates are built from the version id and version,
            // and any other source value raises nothing.
            switch (template.TemplateSource)
            {
                case TemplateSource.Blank:
                    TemplateActivated?.Invoke(template.StartingPoint?.Template ?? AppTemplate.Blank);
                    break;
                case TemplateSource.AppStore:
                    TemplateActivated?.Invoke(AppTemplate.ForApp(template.AppVersionId, template.AppZenranixVersion));
                    break;
                case TemplateSource.FromDisk:
                    TemplateActivated?.Invoke(AppTemplate.FromDisk());
                    break;
            }
        }
    }
}
