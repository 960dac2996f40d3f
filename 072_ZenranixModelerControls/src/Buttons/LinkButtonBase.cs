/*
 * Panel that stacks a styled label, plus any items subclasses add, in a StackLayout. It calls the
 * abstract OnLinkActivated on Enter or on release of the primary mouse button. Both handlers mark
 * the event handled only when they activate.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons
{
    public abstract class LinkButtonBase : Panel
    {
        private readonly StackLayout stackLayout;
        private readonly Label label;
        
        protected abstract void OnLinkActivated();

        public Eto.Drawing.Color TextColor
        {
            get => label.TextColor;
            set => label.TextColor = value;
        }

        public string Text
        {
            get => label.Text;
            set => label.Text = value;
        }

        protected LinkButtonBase(string text)
        {
            // The label exists before Text is assigned, because the Text setter writes straight to
            // it.
            label = new Label { Style = "LinkButtonTextStyle" };
            Text = text;

            this.Style = "FocusablePanelStyle";
            stackLayout = new StackLayout { Style = "LinkButtonStyle" };

            AddItem(label);

            Content = stackLayout;
            
            // Subscribes to the panel's own events instead of overriding, so activation works
            // without subclass code.
            this.KeyDown += OnKeyDown;
            this.MouseUp += OnMouseUp;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Keys.Enter)
            {
                return;
            }
            OnLinkActivated();
            e.Handled = true;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Only the primary button activates. The release is not tied to a press on this panel.
            if (e.Buttons != MouseButtons.Primary)
            {
                return;
            }

            OnLinkActivated();
            e.Handled = true;
        }

        /// <summary>
        /// Items are appended after the label in the stack.
        /// </summary>
        protected void AddItem(Control item) => stackLayout.Items.Add(item);
    }
}
