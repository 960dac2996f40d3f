/*
 * A problem location that is not tied to any module, document or element: going to it opens an
 * error dialog showing the stored message and detail. The text getters return "-" placeholders so
 * that a problem list can still fill its columns.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ModuleSettings
{
    public class ErrorMessageShowingLocation : ILocation
    {
        private readonly IDialogs dialogs;

        private readonly string message;

        private readonly string detail;

        public ErrorMessageShowingLocation(IDialogs dialogs, string message, string detail)
        {
            this.dialogs = dialogs;
            this.message = message;
            this.detail = detail;
        }

        /// <inheritdoc cref="ILocation.GoTo"/>
        public void GoTo()
        {
            dialogs.Error(message, detail);
        }

        /// <inheritdoc cref="ILocation.GetModule"/>
        public IModule GetModule()
        {
            // With no module to report, callers receive null and must handle that case.
            return null;
        }

        /// <inheritdoc cref="ILocation.GetModuleText"/>
        public string GetModuleText()
        {
            return "-";
        }

        /// <inheritdoc cref="ILocation.GetDocumentText"/>
        public string GetDocumentText()
        {
            return "-";
        }

        /// <inheritdoc cref="ILocation.GetElementText"/>
        public string GetElementText()
        {
            return "-";
        }

        /// <inheritdoc cref="ILocation.FromAppStore"/>
        public bool FromAppStore => false;

        /// <inheritdoc cref="ILocation.ToString"/>
        public override string ToString()
        {
            // This text is what a problem list would show as the link to the dialog.
            return "details";
        }
    }
}
