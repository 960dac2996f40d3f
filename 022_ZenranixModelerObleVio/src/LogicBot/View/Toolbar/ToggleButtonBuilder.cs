/*
 * Assembles a ToggleStripButton from two images, an initial SwitchStatus and a state-changed
 * callback. Create() starts with no images, Off and no handler. The With methods fill these in on
 * the same instance and return it for chaining. BuildToggleButton then creates the button, sets
 * its state, and only afterwards subscribes the handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar
{
    public class ToggleButtonBuilder
    {
        private Image onStateImage;
        private Image offStateImage;
        private SwitchStatus initialState;
        private Action<object, EventArgs> onStateChanged;

        public static ToggleButtonBuilder Create(Image onStateImage, Image offStateImage, SwitchStatus initialState, Action<object, EventArgs> onStateChanged)
        {
            return new ToggleButtonBuilder(onStateImage, offStateImage, initialState, onStateChanged);
        }

        public static ToggleButtonBuilder Create()
        {
            return new ToggleButtonBuilder(null, null, SwitchStatus.Off, null);
        }

        private ToggleButtonBuilder(Image onStateImage, Image offStateImage, SwitchStatus initialState, Action<object, EventArgs> onStateChanged)
        {
            this.onStateImage = onStateImage;
            this.offStateImage = offStateImage;
            this.initialState = initialState;
            this.onStateChanged = onStateChanged;
        }

        /// <summary>
        /// State is assigned in the initializer, before StateChanged is subscribed below. Reaching
        /// the initial state therefore never calls the handler; only later changes do.
        /// </summary>
        public ToggleStripButton BuildToggleButton()
        {
            var toggleButton = new ToggleStripButton(this.onStateImage, this.offStateImage)
            {
                State = initialState,
                AutoToolTip = false,
                DisplayStyle = ToolStripItemDisplayStyle.Image,
            };

            // The lambda reads the onStateChanged field when the event fires, not when the button
            // is built. A handler set on this builder after BuildToggleButton is still used, and a
            // null handler makes the event do nothing.
            toggleButton.StateChanged += (sender, args) => onStateChanged?.Invoke(sender, args);

            return toggleButton;
        }

        /// <summary>
        /// Copies the switch's status at the moment of the call. Later switch changes are not seen
        /// by the builder.
        /// </summary>
        public ToggleButtonBuilder WithInitialState(IAssistSwitch assistSwitch)
        {
            this.initialState = assistSwitch.CurrentStatus;
            return this;
        }

        public ToggleButtonBuilder WithDefaultOnStateChangeHandler(IAssistSwitch assistSwitch)
        {
            // Writes the button's new state back to the switch. A sender that is not a
            // ToggleStripButton is ignored.
            this.onStateChanged = (o, args) =>
            {
                if (!(o is ToggleStripButton cb)) return;
                assistSwitch.CurrentStatus = cb.State;
            };
            return this;
        }

        public ToggleButtonBuilder WithOnStateChangeHandler(Action<object, EventArgs> onStateChangeHandler)
        {
            this.onStateChanged = onStateChangeHandler;
            return this;
        }

        public ToggleButtonBuilder WithDefaultStateImages()
        {
            // The images are cloned because ToggleStripButton disposes its on and off images in
            // Dispose, so each button needs its own copies.
            this.onStateImage = (Bitmap) ToolbarResource.Toggle_On.Clone();
            this.offStateImage = (Bitmap) ToolbarResource.Toggle_Off.Clone();
            return this;
        }
    }
}
