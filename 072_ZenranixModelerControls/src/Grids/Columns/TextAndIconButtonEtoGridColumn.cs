/*
 * A grid column whose cells show a trimming label and an icon button side by side, with the label
 * taking the spare width. The text comes from the column getter, while the button image and click
 * action come from delegates passed to the constructor. Enabled state comes from the column's
 * IsCellControlEnabled, which is handed to the cell's base class. Each cell binds to its row
 * object, so the label, image and command parameter all follow that row.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class TextAndIconButtonEtoGridColumn<TObj> : EtoGridColumn<TObj, LocalizableString>
        where TObj : class
    {
        private readonly Func<TObj, Image> getButtonImage;
        private readonly Action<TObj> buttonAction;

        public TextAndIconButtonEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption,
            int width, Func<TObj, LocalizableString> getLabelText, Func<TObj, Image> getButtonImage, Action<TObj> buttonAction)
            : base(container, caption, width, getLabelText)
        {
            this.getButtonImage = getButtonImage;
            this.buttonAction = buttonAction;
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            // The column getter becomes the label text source, and IsCellControlEnabled goes to
            // the cell base to decide enabled state.
            var cell = new TextAndIconButtonCell(getter, getButtonImage, buttonAction, IsCellControlEnabled);
            return new SortableEtoGridColumn() { DataCell = cell };
        }

        private class TextAndIconButtonCell : CustomCellWithState<TObj>
        {
            private readonly Func<TObj, LocalizableString> getLabelText;
            private readonly Func<TObj, Image> getButtonImage;
            private readonly Action<TObj> buttonAction;

            public TextAndIconButtonCell(Func<TObj, LocalizableString> getLabelText, Func<TObj, Image> getButtonImage, Action<TObj> buttonAction, Func<TObj, bool> isEnabled) : base(isEnabled)
            {
                this.getLabelText = getLabelText;
                this.getButtonImage = getButtonImage;
                this.buttonAction = buttonAction;
            }

            protected override Control OnCreateCell(CellEventArgs args)
            {
                var stackLayout = new StackLayout {Style = "TextAndIconIconButtonCellStyle"};
                var label = new TrimmingLabel { Style = "TextAndIconIconButtonCellStyle" };
                // The LocalizableString from the row is cast to string for display.
                label.BindDataContext(l => l.Text, (TObj p) => getLabelText(p), p => ((string)p), _ => null);
                stackLayout.Items.Add(new StackLayoutItem(label, expand: true));

                // A click runs buttonAction with the command parameter, which the next binding
                // keeps equal to the row object.
                var button = new Button { Command = new RelayCommand<TObj>(buttonAction), Style = "TextAndIconIconButtonCellStyle" };
                button.BindDataContext(b => b.CommandParameter, (TObj o) => o, DualBindingMode.OneWay);
                // The binding is one-way, so the image follows the row object and nothing flows
                // back from the button.
                button.BindDataContext(b => b.Image, (TObj o) => getButtonImage(o),
                    DualBindingMode.OneWay);
                // With expand false, the button keeps its natural width while the label fills the
                // rest of the row.
                stackLayout.Items.Add(new StackLayoutItem(button, expand: false));
                return stackLayout;
            }

            /// <summary>
            /// Supplies the same label text as a plain string for the display value.
            /// </summary>
            protected override string GetDisplayValue(TObj item)
            {
                return (string)getLabelText(item);
            }
        }
    }
}
