/*
 * Shows one centred label, 30 pixels below the top, whose text is bound to the Message of a
 * MessageViewModel data context.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Integration.View
{
    public class MessageControl : StackLayout
    {
        public MessageControl()
        {
            Orientation = Orientation.Vertical;
            HorizontalContentAlignment = HorizontalAlignment.Center;
            Padding = new Eto.Drawing.Padding(0, 30, 0, 0);
            var label = new Label();
            label.TextBinding.BindDataContext((MessageViewModel m) => m.Message);
            Items.Add(label);
        }
    }
}
