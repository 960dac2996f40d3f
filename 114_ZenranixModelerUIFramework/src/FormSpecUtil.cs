using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Opens the form spec through the dialog manager resolved from the service locator.
    /// </summary>
    public static class FormSpecUtil
    {
        /// <summary>Displays an Eto dialog that allows the user to edit the specified object.</summary>
        /// <remarks>Allows for UX automation tests to create, edit, select and create elements.</remarks>
        public static bool ObsoleteShowEtoDialogInTransaction(this IFormSpec formSpec, IUndoManagerProvider provider, string actionDescription)
        {
            return DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>().ShowEtoDialogInTransaction(formSpec, provider, actionDescription);
        }

        /// <summary>Displays the form spec as a modal dialog; OK commits the undo transaction.</summary>
        public static bool ShowEtoDialogInTransaction(this IFormSpec formSpec, IUndoManagerProvider provider, LocalizableString actionDescription)
            => DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>().ShowEtoDialogInTransaction(formSpec, provider, actionDescription);

        /// <summary>Displays the form spec as a modal dialog; OK commits the undo transaction.</summary>
        public static bool ShowDialogInTransaction(this IFormSpec formSpec, IUndoManagerProvider provider, LocalizableString actionDescription)
            => ShowEtoDialogInTransaction(formSpec, provider, actionDescription);

        /// <summary>
        /// Displays the form spec as a modal dialog under this title, help page (the spec's own when empty) and width;
        /// OK commits the undo transaction.
        /// </summary>
        public static bool ShowDialogInTransaction(this IFormSpec formSpec, IUndoManagerProvider provider, LocalizableString actionDescription, LocalizableString title, string helpPageName = "", int width = 640)
            => ShowEtoDialogInTransaction(new TitledFormSpec(formSpec, title, helpPageName, width), provider, actionDescription);

        /// <summary>
        /// Displays the form object as a modal dialog with this title, help page (none when empty) and
        /// width; OK commits the undo transaction.
        /// </summary>
        public static bool ShowDialogInTransaction(this IFormObject formObject, IUndoManagerProvider provider, LocalizableString actionDescription, string title, string helpPageName = "", int width = 640)
            => ShowEtoDialogInTransaction(new FormSpecFromFormObjectAndConfig(formObject, title, new PropertiesFormConfig { HelpPageName = helpPageName ?? "" }, width), provider, actionDescription);

        /// <summary>Displays the form spec as a modal dialog; true when it was closed with OK.</summary>
        public static bool ShowDialog(IFormSpec formSpec)
            => DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>().ShowEtoDialog(formSpec);

        /// <summary>
        /// Displays the form object as a modal dialog with this title, help page (none when empty) and
        /// width; true when it was closed with OK.
        /// </summary>
        public static bool ShowDialog(this IFormObject formObject, string title, string helpPageName = "", int width = 640)
            => ShowDialog(new FormSpecFromFormObjectAndConfig(formObject, title, new PropertiesFormConfig { HelpPageName = helpPageName ?? "" }, width));

    }
}
