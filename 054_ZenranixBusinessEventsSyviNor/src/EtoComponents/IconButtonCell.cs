using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents
{

    public class IconButtonCell<TObj> : CustomCell {
        public Func<TObj, Image> GetImage { get; set; }
        public Func<TObj, Action> GetClickAction { get; set; }

        protected override Control OnCreateCell(CellEventArgs args) {
            // Rows without a data item get no cell control.
            if (args.Item == null)
                return null;

            // extra cell needed in each row, can only create a button or empty panel
            return GetClickAction((TObj)args.Item) != null
                ? CreateIconButton()
                : CreatePlaceholder();
        }

        // this is the binding key to identify cells
        protected override string OnGetIdentifier(CellEventArgs args) {
            // Cells are reused per identifier, so rows with and without an action get separate
            // controls; "True" or "False" keeps a button cell from being reused for a row that has
            // no action.
            return (GetClickAction((TObj)args.Item) != null).ToString();
        }

        private Control CreateIconButton() {
            var button = new Button {
                Text = string.Empty,
                Style = "IconButtonCellStyle",
                Command = new RelayCommand<TObj>(item => GetClickAction(item).Invoke())
            };
            button.BindDataContext(b => b.CommandParameter, (TObj o) => o);
            button.BindDataContext(b => b.Image, (TObj o) => GetImage(o));
            return button;
        }

        private Control CreatePlaceholder() {
            return new Panel {
                // to match the size and keep spacing in tables correct
                Size = new Size(-1, 24)
            };
        }
    }
}
