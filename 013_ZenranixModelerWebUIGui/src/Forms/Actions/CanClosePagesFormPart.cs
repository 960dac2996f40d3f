using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Util.ClosePage;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
	/// <summary>
	/// Settings panel for actions that can close several pages; the count is kept as an expression
	/// in NumberOfPagesToClose.
	/// </summary>
	public class CanClosePagesFormPart
	{
		private readonly ICanClosePages action;

		public CanClosePagesFormPart(ICanClosePages action)
		{
			this.action = action;
		}

		private void CollectExpressionControls(IGroup group)
		{
			// The text box only shows the expression; edits go through the Edit... dialog.
			group.AddTextBoxAndButton("Number of pages", "Edit...", ShowExpressionForm).Get(() => action.NumberOfPagesToClose.ToString()).IndentControlMargin().ShowLabel(false);
		}

		private void ShowExpressionForm()
		{
			// The dialog runs inside a transaction on the action, so the expression edit becomes
			// one undoable change.
			FormSpecUtil.ShowDialogInTransaction(new PageExpressionForm(action.CreateExpressionContext(), () => action.NumberOfPagesToClose, v => action.NumberOfPagesToClose = v, "Edit number of pages"), action, "edit number of pages");
		}

		private NumberOfPagesToCloseOptions DefaultValue
		{
			get
			{
				// DefaultValue maps the single-page options to their popup-aware versions:
				// ClosePageOnly becomes CurrentAndPopup, and AllPopups becomes
				// CurrentAndAllPopups; all other options pass through unchanged.
				var option = ClosePageUtil.NumberOfPagesToOption(action.NumberOfPagesToClose);
				switch (option)
				{
					case NumberOfPagesToCloseOptions.ClosePageOnly:
						return NumberOfPagesToCloseOptions.CurrentAndPopup;
					case NumberOfPagesToCloseOptions.AllPopups:
						return NumberOfPagesToCloseOptions.CurrentAndAllPopups;
					default:
						return option;
				}
			}
			// Both setters store the option as an expression string, so the option and a
			// hand-written expression share one stored value.
			set => action.NumberOfPagesToClose = MicroflowExpression.FromString(ClosePageUtil.OptionToNumberOfPages(value));
		}

		private NumberOfPagesToCloseOptions NumberOfPagesToClose
		{
			get => ClosePageUtil.NumberOfPagesToOption(action.NumberOfPagesToClose);
			set => action.NumberOfPagesToClose = MicroflowExpression.FromString(ClosePageUtil.OptionToNumberOfPages(value)); 
		}

	}
}
