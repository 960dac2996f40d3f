/*
 * Generic interactive tree cell that lays out an optional pre-icon, an optional icon and a label
 * from a MultiImageTreeGridItem. The content goes into the base panel, which is then wrapped so
 * that clicks on the wrapper go to the mouse handler's whitespace handlers. Icon and label values
 * are bound to the data context, while which icons appear is fixed at creation and encoded in the
 * identifier. Excluded items get the transparent image style and a label in parentheses.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Highlighting;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
    internal class MultiImageTextCell<TElement> : InteractiveCell<TElement>
        where TElement : class
    {
        protected override Control CreateCellContent(Panel panel, CellEventArgs args)
        {
            // allowDrop comes from Init; a cell created before Init gets the default of false.
            panel.AllowDrop = allowDrop;
            var gridItem = (MultiImageTreeGridItem) args.Item;

            var stackLayout = new StackLayout {Style = "TreeMultiImageTextCellStyle"};

            // The layout depends on the item at creation time, so OnGetIdentifier must reflect the
            // same icon checks.
            if (gridItem.PreIcon != null)
            {
                stackLayout.Items.Add(CreateIconPanel(item => item.PreIcon));
            }

            if (gridItem.Icon != null)
            {
                stackLayout.Items.Add(CreateIconPanel(item => item.Icon));
            }
            
            stackLayout.Items.Add(CreateLabel());

            return stackLayout;
        }

        protected override Control WrapCellContent(Panel panel)
        {
            var wrapper = new MultiImageTextCellContentWrapper {Items = {panel}};
            // The whitespace mouse-down handler takes no arguments, so the transformed args are
            // discarded.
            wrapper.MouseDown += (s, e) =>
                InvokeMouseAction(s, e, _ => treeControlMouseHandler.OnWhitespaceMouseDown());
            wrapper.MouseUp += (s, e) =>
                InvokeMouseAction(s, e, treeControlMouseHandler.OnWhitespaceMouseUp);

            return wrapper;
        }

        protected override string OnGetIdentifier(CellEventArgs eventArgs)
        {
            var multiImageTreeGridItem = (MultiImageTreeGridItem) eventArgs.Item;
            var hasPreIcon = multiImageTreeGridItem.PreIcon != null;
            var hasIcon = multiImageTreeGridItem.Icon != null;
            return $"hasPreIcon={hasPreIcon} hasIcon={hasIcon}";
        }

        private static Panel CreateIconPanel(Func<MultiImageTreeGridItem, Image> getImage)
        {
            var imageView = new ImageView();
            // The image is read from the data context, so a reused cell shows the current row's
            // icon; the identifier must still include the icon presence.
            imageView.BindDataContext(i => i.Image, (TreeGridItem tgi) => getImage((MultiImageTreeGridItem) tgi));

            var imagePanel = new Panel {Content = imageView, Style = "TreeCellImageStyle"};
            imagePanel.BindDataContext(p => p.Style,
                (TreeGridItem tgi) => ((MultiImageTreeGridItem) tgi).Excluded
                    ? "TreeCellTransparentImageStyle"
                    : "TreeCellOpaqueImageStyle");
            return imagePanel;
        }

        private Label CreateLabel()
        {
            // UseHighlightLabel is read once per created cell, so turning the filter on or off
            // later does not change the label type in existing cells.
            Label label = UseHighlightLabel ? new HighlightingLabel { Style = "TreeCellLabelStyle" } : new Label{Style = "TreeCellLabelStyle"};
            // The label text follows the bound row, and only a HighlightingLabel also gets its
            // highlight text bound to the current filter text.
            label.TextBinding.BindDataContext((TreeGridItem tgi) => GetLabel((MultiImageTreeGridItem) tgi));
            (label as HighlightingLabel)?.HighlightTextBinding.Bind(() => HighlightText);
            return label;
        }

        private static string GetLabel(MultiImageTreeGridItem gridItem)
        {
            // Example: an excluded item labelled Wall is shown as (Wall).
            return gridItem.Excluded
                ? "(" + gridItem.Label + ")"
                : gridItem.Label;
        }
    }
}
