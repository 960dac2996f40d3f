using Zenranix.Modeler.Internationalization;
using System;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// An button in the bottom of a dialog
    /// </summary>
    public abstract class FormButtonSpec : DialogButtonSpec
    {
        #region Constructor methods
        /// <summary>
        /// Constructor
        /// </summary>
        protected FormButtonSpec(LocalizableString caption, Action onClick, bool isDefault, bool focused, bool isCancel, bool enabled, bool isDismissingDialog) : base(caption, onClick, isDefault, focused, isCancel, enabled, isDismissingDialog)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The width of the button, defaults to a minimum when not set
        /// </summary>
        public int? Width { get; set; }
        #endregion

    }
}
