/*
 * Shows a text value per row as a clickable link when the row has an action and as a plain label
 * otherwise. The link's command runs the row's action with the row as its parameter. The column
 * counts as interactive, so it is enabled whenever the grid is editable.
 */
using System;
using System.Linq.Expressions;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using static Eto.Forms.Binding;
using static Zenranix.Modeler.Utility.Validate;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class LinkEtoGridColumn<TObj> : EtoGridColumn<TObj, string>
        where TObj : class
    {
        private readonly Func<TObj, Action> getLinkAction;
        protected override bool IsInteractive => true;

        public LinkEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, Func<TObj, string> getLinkText, Func<TObj, Action> getLinkAction)
            : base(container, caption, width, getLinkText)
        {
            this.getLinkAction = getLinkAction;
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            var dataCell = new LinkCell(getter, getLinkAction, IsCellControlEnabled);
            return new SortableEtoGridColumn()
            {
                DataCell = dataCell
            };
        }

        /// <summary>
        /// Builds either a LinkButton or a Label per row and exposes an identifier so the two kinds
        /// of control are kept apart.
        /// </summary>
        private class LinkCell : CustomCellWithState<TObj>
        {
            private readonly Func<TObj, string> getLinkText;
            private readonly Func<TObj, Action> getLinkAction;

            public LinkCell(Func<TObj, string> getLinkText, Func<TObj, Action> getLinkAction, Func<TObj, bool> isEnabled)
                : base(isEnabled)
            {
                this.getLinkText = getLinkText;
                this.getLinkAction = getLinkAction;
            }

            protected override Control OnCreateCell(CellEventArgs args)
            {
                // Returns no control for rows without an item; OnConfigureCell handles the null
                // control.
                if (args.Item == null)
                {
                    return null;
                }

                TextControl control = IsLinkCell(args.Item)
                    ? CreateLink()
                    : CreateLabel();

                // Both kinds of control take their text from the row's data context through the
                // link-text function.
                control.TextBinding.BindDataContext(Binding.Delegate(getLinkText));

                return control;
            }

            /// <summary>
            /// "True" for link rows and "False" for label rows, so a control made for one kind is
            /// never reused for the other.
            /// </summary>
            protected override string OnGetIdentifier(CellEventArgs args) => IsLinkCell(args.Item).ToString();

            private TextControl CreateLabel() =>
                new Label { Style = "LinkCellTextBoxStyle" };

            private TextControl CreateLink()
            {
                LinkButton link = new LinkButton
                {
                    Command = new RelayCommand<TObj>(item => getLinkAction(item)()),
                    Style = "LinkCellLinktyle"
                };
                // The command parameter follows the data context, so the command acts on the row
                // the control currently shows.
                link.BindDataContext(l => l.CommandParameter, (TObj o) => o);
                return link;
            }

            protected override void OnConfigureCell(CellEventArgs args, Control control)
            {
                base.OnConfigureCell(args, control);
                if (control == null)
                {
                    return;
                }
                // After the base configuration, a plain label is always re-enabled, so non-link
                // rows are never greyed out.
                if (!IsLinkCell(args.Item))
                {
                    control.Enabled = true;
                }
            }

            protected override string GetDisplayValue(TObj item) => getLinkText(item);
            /// <summary>
            /// A row is a link only when it exists and its action function returns a non-null
            /// action.
            /// </summary>
            private bool IsLinkCell(object item) => item != null && getLinkAction((TObj)item) != null;
        }
    }
}
