using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The cancel button is a button that does NOT call the OnOKPressed method inside the IFormSpec
    /// </summary>
    public class CancelButton: FormButtonSpec
    {
        /// <summary>
        /// Shared with DefaultFormSpec so the default cancel caption stays the same in both places.
        /// </summary>
        internal static LocalizableString CancelCaption { get; } = "Cancel";

        /// <summary>
        /// Constructor
        /// </summary>
        public CancelButton(bool enabled = true, bool focused = false, bool isDismissingDialog = true, bool isDefault = false): this(CancelCaption, enabled, focused, isDismissingDialog, isDefault)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CancelButton(LocalizableString caption, bool enabled = true, bool focused = false, bool isDismissingDialog = true, bool isDefault = false) : base(caption, () => {}, isDefault, focused, true, enabled, isDismissingDialog)
        {
        }
    }
}
