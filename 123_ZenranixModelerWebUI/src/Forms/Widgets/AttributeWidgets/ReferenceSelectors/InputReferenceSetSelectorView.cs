/*
 * Designer view for the input reference set selector. It splits the control rectangle into a text
 * input with a square select button on its right, supplies the type icon and opens the property
 * form.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.WebUI.Forms.Elements;
namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    internal class InputReferenceSetSelectorView : SelectorBaseView<InputReferenceSetSelector>
    {
        private const int PADDING = 3;

        public InputReferenceSetSelectorView(IFormsContainerView container, InputReferenceSetSelector widget)
            : base(container, widget)
        { }

        protected override Rectangle InputRectangle
        {
            get
            {
                var rec = ControlRectangle;
                // Leaves room for a square button plus PADDING. For example, a control 200 wide
                // and 20 high gives an input 200 − 20 − 3 = 177 wide.
                return new Rectangle(rec.X, ControlRectangle.Y, ControlRectangle.Width - ControlRectangle.Height - PADDING, ControlRectangle.Height);
            }
        }

        protected override Rectangle SelectButtonRectangle
        {
            get
            {
                var rec = InputRectangle;
                // Continuing the example, the button starts at X+180 and is 20×20, so its right
                // edge at X+200 meets the control's right edge.
                return new Rectangle(rec.Right + PADDING, ControlRectangle.Y, InputRectangle.Height, InputRectangle.Height);
            }
        }

        protected override Image SelectorTypeImage
        {
            get
            {
                return Properties.Resources.InputReferenceSetSelector;
            }
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new InputReferenceSetSelectorForm(this);
        }
    }
}
