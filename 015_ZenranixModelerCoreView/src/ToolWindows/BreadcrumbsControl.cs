/*
 * Shows the view model's breadcrumbs as a horizontal row of link buttons, each bound to that
 * breadcrumb's restore command, with a ">" label between neighbours. The row is rebuilt from
 * scratch whenever the view model reports a change to Breadcrumbs, and the panel is emptied when
 * there are fewer than two entries.
 */
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class BreadcrumbsControl : Panel
    {
        private readonly BreadcrumbsViewModel viewModel;

        public BreadcrumbsControl(BreadcrumbsViewModel viewModel)
        {
            this.viewModel = viewModel;

            viewModel.PropertyChanged += (_, e) => ViewModelPropertyChanged(e.PropertyName);

            Build();
        }

        private void ViewModelPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(viewModel.Breadcrumbs))
            {
                Build();
            }
        }

        private void Build()
        {
            // With zero or one breadcrumb the panel gets no content, so a single search shows no
            // trail at all.
            if (!viewModel.HasMultiple)
            {
                Content = null;
                return;
            }

            // Buttons and separators are both cast to StackLayoutItem so they can share one
            // sequence that is handed to the StackLayout.
            var items = viewModel.Breadcrumbs
                .Select(breadcrumb => (StackLayoutItem) new LinkButton
                {
                    Text = breadcrumb.Text,
                    Command = breadcrumb.RestoreCommand
                })
                .Separated(() => (StackLayoutItem)new Panel
                {
                    Content = new Label { Text = ">" },
                    Padding = new Padding(8, 0, 5, 0)
                });

            Content = new StackLayout(items.ToArray())
            {
                Orientation = Orientation.Horizontal
            };
        }
    }
}
