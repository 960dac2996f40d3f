using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The close button is currently identical with a cancel button, but maybe in the future we will
    /// make this button slightly different in appearance so its clear that pressing this button doesn't change
    /// anything.
    /// </summary>
    public partial class CloseButton: CancelButton
    {
        /// <summary>
        /// Declared static so the parameterless constructor can pass it to another constructor
        /// before the instance exists.
        /// </summary>
        private static readonly LocalizableString closeCaption = "Close";

        /// <summary>
        /// Constructor
        /// </summary>
        public CloseButton(bool enabled = true, bool focused = false, bool isDefault = false): this(closeCaption, enabled, focused, isDefault)
        {
        }
    }
}
