using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The ok button is a button that calls the IFormSpec.OnOKPressed when clicked
    /// </summary>
    public class OkButton: FormButtonSpec
    {
        /// <summary>
        /// Shared with DefaultFormSpec so the default OK caption stays the same in both places.
        /// </summary>
        internal static LocalizableString OkCaption { get; } = "OK";

        /// <summary>
        /// Constructor
        /// </summary>
        public OkButton(bool enabled = true, bool focused = false, bool isDefault = true, bool isDismissingDialog = true):this(OkCaption, enabled, focused, isDefault, isDismissingDialog)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OkButton(LocalizableString caption, bool enabled = true, bool focused = false, bool isDefault = true, bool isDismissingDialog = true) : base(caption, () => { }, isDefault, focused, false, enabled, isDismissingDialog)
        {
        }
    }
}
