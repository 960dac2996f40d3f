/*
 * Grid cells that build one control per row from delegates on the row object: a button with a
 * computed label and click action, and a link cell that shows a link only when the row yields an
 * open action and plain text otherwise. Each control binds its text and command parameter to the
 * row data context, so it follows whichever row it shows.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

class ButtonCell<TObj> : CustomCell
{
	public Func<TObj, string> GetLabel { get; set; }
	public Action<TObj> Action { get; set; }
	
	protected override Control OnCreateCell(CellEventArgs args)
	{
		var control = new Button
		{
			Command = new RelayCommand<TObj>(Action)
		};
		// Binding the command parameter to the row item lets the RelayCommand hand the current row
		// to Action on click.
		control.BindDataContext(b => b.CommandParameter, (TObj o) => o);
		control.TextBinding.BindDataContext(Binding.Delegate(GetLabel));
		return control;
	}
}

public class LinkCell<TObj> : CustomCell
{
	public Func<TObj, string> GetLabel { get; set; }
	public Func<TObj, Action> OpenLinkAction { get; set; }

	protected override Control OnCreateCell(CellEventArgs args)
	{
		// A null action from OpenLinkAction for this row means there is nothing to open, so plain
		// text is shown.
		if(OpenLinkAction((TObj)args.Item) == null)
			return CreateTextButton();
		else
			return CreateLinkButton();
	}

	protected override string OnGetIdentifier(CellEventArgs args)
	{
		// The identifier is "True" or "False", which keeps link controls and text controls in
		// separate reuse pools so a reused cell matches the row's kind.
		return (OpenLinkAction((TObj)args.Item) != null).ToString();
    }

	Control CreateTextButton()
	{
		var control = new Label
		{
			Style = "LinkCellTextBoxStyle"
        };
        control.TextBinding.BindDataContext(Binding.Delegate(GetLabel));
		return control;
    }

	Control CreateLinkButton()
    {
        var control = new LinkButton
        {
            Command = new RelayCommand<TObj>((item) => OpenLinkAction(item)()),
            Style = "LinkCellLinktyle"
        };
        control.BindDataContext(b => b.CommandParameter, (TObj o) => o);
        control.TextBinding.BindDataContext(Binding.Delegate(GetLabel));
        return control;
	}
}
