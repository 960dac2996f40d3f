using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The action button is a button that does have a custom action
    /// </summary>
    public class ActionButton : FormButtonSpec
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActionButton(LocalizableString caption, Action onClick,
                            bool focused = false, bool isDefault = false, bool isDismissingDialog = true) :
            base(caption, onClick, isDefault, focused, false, onClick != null,
                 isDismissingDialog) {}
    }
}
