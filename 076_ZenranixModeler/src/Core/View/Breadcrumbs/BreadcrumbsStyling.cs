/*
 * Registers the named Eto styles for the breadcrumb bar: panel background and padding, separator
 * spacing and icon size, label and link colours and fonts, and a horizontal stack layout. The
 * constants are the names that controls assign to their Style property.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.Breadcrumbs
{
    [StylesInitializer(int.MaxValue)]
    internal static class BreadcrumbsStyling
    {
        internal const string PANEL = "BreadcrumbsPanel";
        internal const string SEPARATOR_PANEL = "BreadcrumbsSeparatorPanel";
        internal const string SEPARATOR_ICON = "BreadcrumbsSeparatorIcon";
        internal const string STACK_LAYOUT = "BreadcrumbsStackLayoutStyle";
        public const string LINK_BUTTON = "BreadcrumbsLinkButtonStyle";
        public const string LABEL = "BreadcrumbsLabelStyle";
        
        public static void Init()
        {
            Style.Add<Panel>(PANEL, panel =>
            {
                // Eto Padding takes left, top, right and bottom values, so this pads only the left
                // edge, by 3.
                panel.Padding = new Padding(3, 0, 0, 0);
                panel.BackgroundColor = ColorScheme.Breadcrumbs.Background;
            });
            
            Style.Add<Panel>(SEPARATOR_PANEL, panel =>
            {
                // The two-argument form pads 6 on each side horizontally and 0 vertically, spacing
                // the chevron away from its neighbours.
                panel.Padding = new Padding(6, 0);
            });
            
            Style.Add<ImageView>(SEPARATOR_ICON, imageView =>
            {
                // A fixed 16 by 16 size keeps every separator icon the same size.
                imageView.Size = new Size(16, 16);
            });

            Style.Add<Label>(LABEL, label =>
            {
                // The label uses the disabled link colour, so the active crumb reads as a link
                // that cannot be clicked.
                label.TextColor = ColorScheme.Breadcrumbs.LinkButtonDisabled;
                label.Font = FontScheme.Normal12px;
            });

            Style.Add<LinkButton>(LINK_BUTTON, button =>
            {
                button.TextColor = ColorScheme.Breadcrumbs.LinkButtonDefault;
                button.DisabledTextColor = ColorScheme.Breadcrumbs.LinkButtonDisabled;
                button.Font = FontScheme.Normal12px;
            });
            
            Style.Add<StackLayout>(STACK_LAYOUT, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                // Pads 10 on the left and right and 6 on the top and bottom around the whole row.
                stackLayout.Padding = new Padding(10, 6);
            });
        }
    }
}
