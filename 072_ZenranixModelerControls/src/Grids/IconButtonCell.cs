/*
 * Grid cell that shows an icon button for rows with a click action, and an empty panel 24 pixels
 * high for rows without one.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

public class IconButtonCell<TObj> : CustomCell
{
    public Func<TObj, Image> GetImage { get; set; }
    public Func<TObj, Action> GetClickAction { get; set; }

    protected override Control OnCreateCell(CellEventArgs args)
    {
        if (args.Item is null)
        {
            return null;
        }

        if (GetClickAction((TObj)args.Item) is null)
        {
            return CreatePlaceholder();
        }

        return CreateIconButton();
    }

    /// <summary>
    /// The identifier is "True" or "False", so the grid reuses button controls only for button rows
    /// and placeholders only for placeholder rows.
    /// </summary>
    protected override string OnGetIdentifier(CellEventArgs args)
    {
        return (GetClickAction((TObj)args.Item) != null).ToString();
    }

    private Control CreateIconButton()
    {
        var iconButton = new Button
        {
            Command = new RelayCommand<TObj>(item=> GetClickAction(item)()),
            Text = string.Empty,
            Style = "IconButtonCellStyle"
        };
        // The command parameter and the image follow the cell's data context, so a reused button
        // acts on its current row item and shows that item's image.
        iconButton.BindDataContext(b => b.CommandParameter, (TObj o) => o);
        iconButton.BindDataContext(b => b.Image, (TObj o) => GetImage(o));

        return iconButton;
    }

    private Control CreatePlaceholder()
    {
        var placeholder = new Panel
        {
            Size = new Size(-1, 24),
        };

        return placeholder;
    }
}
