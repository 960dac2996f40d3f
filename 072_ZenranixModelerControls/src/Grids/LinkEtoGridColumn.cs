/*
 * Grid column whose text shows as a link button when the row's action factory returns an action
 * and as a styled label otherwise. Link cells are enabled only for rows that IsEditable accepts.
 * Clicking calls the factory again with the bound row and invokes the result.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    public class LinkEtoGridColumn<TObj> : EtoGridColumn<TObj, string>
    {
        /// <summary>
        /// Builds either control per row; the isEnabled delegate goes to the state-aware base cell.
        /// </summary>
        private class LinkCell : CustomCellWithState<TObj>
        {
            private readonly Func<TObj, string> getLinkText;
            private readonly Func<TObj, Action> getLinkAction;

            public LinkCell(Func<TObj, string> getLinkText, Func<TObj,Action> getLinkAction,
                Func<TObj, bool> isEnabled) : base(isEnabled)
            {
                this.getLinkText = getLinkText;
                this.getLinkAction = getLinkAction;
            }
            
            protected override Control OnCreateCell(CellEventArgs args)
            {
                var getLink = Binding.Delegate<TObj, string>(getLinkText);
                // Link or label is chosen once, when the control is created, by whether the row
                // currently has an action.
                var isAction = getLinkAction((TObj)args.Item) != null;
                TextControl text = isAction ? (TextControl)CreateLink() : CreateLabel();
                text.TextBinding.BindDataContext(getLink);

                return text;

            }
            
            /// <summary>
            /// Returns "False" for rows with an action and "True" for rows without one, so Eto
            /// reuses link controls only for link rows and labels only for label rows.
            /// </summary>
            protected override string OnGetIdentifier(CellEventArgs args)
                => (getLinkAction((TObj)args.Item) == null).ToString();

            
            private TextControl CreateLabel()
            {
                var link = new Eto.Forms.Label();
                link.Style = "LinkCellTextBoxStyle";
                return link;
            }
            
            private TextControl CreateLink()
            {
                var link = new LinkButton
                {
                    Command = new RelayCommand<TObj>((item) =>
                    {
                        // The action is looked up again at click time for the row passed as the
                        // command parameter, not captured at creation.
                        getLinkAction((TObj) item)();
                    }),
                    Style = "LinkCellLinktyle",
                };
                // Binding CommandParameter to the data context makes a reused button act on the
                // row it currently shows.
                link.BindDataContext(l => l.CommandParameter, (TObj o) => o);
                return link; 
            }
        }
        
        private readonly Func<TObj, Action> getLinkAction;

        /// <summary>
        /// The link text getter doubles as the column's base value getter.
        /// </summary>
        public LinkEtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, string> getLinkText, Func<TObj, Action> getLinkAction) : base(container, caption, width, getLinkText)
        {
            this.getLinkAction = getLinkAction;
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            Func<TObj, bool> isEnabled = obj => IsEditable(obj, false);
            var cell = new LinkCell(getter, getLinkAction, isEnabled);

            return new SortableEtoGridColumn
            {
                DataCell = cell
            };
        }
    }
}
