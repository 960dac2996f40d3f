/*
 * Renders the breadcrumb trail from BreadcrumbsViewModel as a horizontal row. The active crumb is
 * a plain label, every other crumb is a clickable link, and separator panels with a chevron icon
 * come between them. The whole row is rebuilt whenever the view model reports a change to
 * Breadcrumbs. The active crumb is kept across rebuilds: it is cleared when fewer than two crumbs
 * remain, and it defaults to the last crumb otherwise. Clicking a link makes that crumb active and
 * then runs its RestoreCommand.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Breadcrumbs
{
    internal class BreadcrumbsControl : Panel
    {
        private readonly BreadcrumbsViewModel viewModel;
        /// <summary>
        /// Survives rebuilds, so the crumb a user clicked stays shown as the label even when later
        /// crumbs are still listed.
        /// </summary>
        private BreadcrumbState? activeBreadcrumb;

        public BreadcrumbsControl(BreadcrumbsViewModel viewModel)
        {
            this.viewModel = viewModel;

            viewModel.PropertyChanged += (_, e) => ViewModelPropertyChanged(e.PropertyName);

            Build();
        }

        private void ViewModelPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(BreadcrumbsViewModel.Breadcrumbs))
            {
                this.Build();
            }
        }

        private void Build()
        {
            // With zero or one crumb, no bar is shown. Resetting the active crumb means the newest
            // crumb becomes active the next time a trail appears.
            if (!viewModel.HasMultiple)
            {
                Content = null;
                activeBreadcrumb = null;
                return;
            }
            else if (activeBreadcrumb == null)
            {
                // Last cannot throw here, because HasMultiple means at least two crumbs exist.
                activeBreadcrumb = viewModel.Breadcrumbs.Last();
            }

            var items = viewModel.Breadcrumbs
                .Select(breadcrumb =>
                {
                    // BreadcrumbState does not override Equals, so this is a reference comparison.
                    // If the active state has been removed from the list, no crumb matches and all
                    // of them render as links.
                    if (!activeBreadcrumb.Equals(breadcrumb))
                    {
                        return new LinkButton
                        {
                            Style = BreadcrumbsStyling.LINK_BUTTON,
                            Text = breadcrumb.Text,
                            Command = new RelayCommand(() =>
                            {
                                // The crumb is made active before the restore runs. Any rebuild
                                // that the restore triggers therefore already renders this crumb
                                // as the label.
                                this.activeBreadcrumb = breadcrumb;
                                breadcrumb.RestoreCommand.Execute(null);
                            })
                        };
                    }
                    else
                    {
                        // The cast gives both lambda branches the common type StackLayoutItem; the
                        // LinkButton branch relies on an implicit conversion to it.
                        return (StackLayoutItem)new Label
                        {
                            Text = breadcrumb.Text,
                            Style = BreadcrumbsStyling.LABEL
                        };
                    }
                })
                .Separated(() => new Panel
                {
                    Style = BreadcrumbsStyling.SEPARATOR_PANEL,
                    Content = new ImageView
                    {
                        Image = EtoIcons.ChevronRight,
                        Style = BreadcrumbsStyling.SEPARATOR_ICON,
                    },
                });

            // ToArray creates all link and label controls now. Assigning Content replaces the
            // previous row.
            Content = new StackLayout(items.ToArray()) { Style = BreadcrumbsStyling.STACK_LAYOUT };
        }
    }
}
