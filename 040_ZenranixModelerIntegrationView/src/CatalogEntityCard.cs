/*
 * Builds a tree-cell card for a catalog Entity: a 16-pixel remote-entity icon on the left, and
 * next to it the entity name above a grey summary line. All text comes from bindings to the data
 * context, so the card fills in when an Entity is assigned as its DataContext rather than through
 * constructor arguments.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogEntityCard : Panel
    {
        public CatalogEntityCard()
        {
            Style = "TreeCellCardStyle";

            var icon = new ImageView { Size = new Size(16, 16), Image = EtoIcons.EntityRemote };

            // The trailing null row takes the spare height, so the icon stays at the top instead
            // of stretching beside the text.
            var iconPanel = new TableLayout(new Panel { Content = icon, Padding = new Padding(0, 3, 0, 0) }, null);

            var name = new Label { Wrap = WrapMode.None, TextColor = Colors.Black };
            name.TextBinding.BindDataContext((Entity m) => StringUtil.LabelText(m.Name));

            var summary = new Label { Wrap = WrapMode.None, TextColor = Color.FromArgb(136, 136, 136, 255) };
            summary.TextBinding.BindDataContext((Entity m) => StringUtil.LabelText(m.Summary));

            var namePanel = new Panel { Content = name, Padding = new Padding(5, 3, 3, 3) };
            var summaryPanel = new Panel { Content = summary, Padding = new Padding(5, 3, 0, 3) };
            // The summary row is hidden when the summary is null or empty, so an entity with only
            // a name shows no blank line.
            summaryPanel.BindDataContext(c => c.Visible, (Entity m) => !string.IsNullOrEmpty(m.Summary));

            var text = new TableLayout(new TableRow(namePanel), new TableRow(summaryPanel));

            Content = new TableLayout(new TableRow(new TableCell(iconPanel), new TableCell(text)));
        }
    }
}
