/*
 * Shows an extension tool window's controls in a vertical stack and uses the wrapping view model
 * as the data context.
 */
using Zenranix.Modeler.Utility;
using Eto.Forms;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Extension.Interactive.ToolWindow;
using ToolWindowViewModel = Zenranix.Modeler.Extension.Interactive.ToolWindow.ToolWindowViewModel;

namespace Zenranix.Modeler.Extension.Loader.ToolWindow
{
    public class ExtensionToolWindowView : ToolWindowControl
    {
        public ExtensionToolWindowView(ExtensionToolWindowViewModel extensionToolWindowViewModel, ToolWindowViewModel toolWindowViewModel) : base()
        {
            this.DataContext = extensionToolWindowViewModel;
            var mainLayout = new StackLayout
            {
                Style = "ToolWindowStyle",
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };
            mainLayout.Items.AddRange(toolWindowViewModel.ChildControls);

            Content = mainLayout;

            toolWindowViewModel.PropertyChanged += (_, args) =>
            {
                // Only a PropertyChanged for ChildControls rebuilds the layout, by clearing it and
                // re-adding every control. Title and badge changes are handled by the view model
                // instead.
                if (args.PropertyName != nameof(ToolWindowViewModel.ChildControls))
                {
                    return;
                }

                mainLayout.Items.Clear();
                mainLayout.Items.AddRange(toolWindowViewModel.ChildControls);
            };
        }
    }
}
