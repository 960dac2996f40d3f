/*
 * Reports which modifier keys are held by reading Eto's Keyboard.Modifiers on the UI thread
 * through Application.Instance.Invoke.
 */
using Eto.Forms;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Utility
{
    [Service]
    class KeysPressedProvider : IKeysPressedProvider
    {
        /// <summary>
        /// Each property compares the full modifier set, so holding Shift as well makes
        /// CommonModifierPressed false.
        /// </summary>
        public bool CommonModifierPressed => GetModifiers() == commonModifier;
        public bool ShiftPressed => GetModifiers() == Keys.Shift;
        public bool CommonModifierAndShiftPressed => GetModifiers() == (commonModifier | Keys.Shift);

        private static Keys GetModifiers()
        {
            return Application.Instance.Invoke(() => Keyboard.Modifiers);
        }

        /// <summary>
        /// Read once, when the provider is constructed.
        /// </summary>
        private readonly Keys commonModifier = Application.Instance.CommonModifier;
    }
}
