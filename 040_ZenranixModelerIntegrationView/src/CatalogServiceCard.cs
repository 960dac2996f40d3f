/*
 * Builds the header card for a CatalogPublishedBy row, showing the publisher's name in black and
 * its version text in grey on one line. Both labels bind to the data context, so the text appears
 * once a CatalogPublishedBy is assigned as DataContext.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Integration.Catalog;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogServiceCard : Panel
    {
        public CatalogServiceCard()
        {
            Style = "TreeCellHeaderCardStyle";
            var title = new Label { Wrap = WrapMode.None, TextColor = Colors.Black };
            title.TextBinding.BindDataContext((CatalogPublishedBy m) => StringUtil.LabelText(m.Publisher.Name));

            var version = new Label { Wrap = WrapMode.None, TextColor = Colors.Gray };
            version.TextBinding.BindDataContext((CatalogPublishedBy m) => StringUtil.LabelText(m.Publisher.VersionText));

            var titlePanel = new Panel { Content = title, Padding = new Padding(7, 3, 3, 3) };
            var versionPanel = new Panel { Content = version, Padding = new Padding(3) };
            // The title cell scales to take the spare width, which pushes the version label to the
            // right edge.
            var text = new TableLayout(new TableRow(new TableCell(titlePanel, true), versionPanel));

            Content = text;
        }
    }
}
