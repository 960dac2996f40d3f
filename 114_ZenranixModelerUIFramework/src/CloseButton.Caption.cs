using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    public partial class CloseButton
    {
        /// <summary>
        /// A close button with the given caption; like Cancel it dismisses the dialog.
        /// </summary>
        public CloseButton(LocalizableString caption, bool enabled, bool focused, bool isDefault)
            : base(caption, enabled, focused, true, isDefault)
        {
        }
    }
}
