/*
 * Models the cancel-changes action of a page and writes it into the exported client configuration.
 * It writes the action type "cancelChanges", a closePage flag and the context object as its
 * argument. ClosePage is kept in an undo-aware field, so changing it can be undone like the rest
 * of the document.
 */
using Newtonsoft.Json;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Rolls back the changes made on the page (or in the context) and may close the page.
    /// </summary>
    [ModelClass("Forms", "CancelChangesClientAction", SdkName = "Pages$CancelChangesClientAction")]
    [UIName("Cancel changes")]
    public sealed class CancelChangesClientAction : ClientAction
    {
        /// <summary>
        /// A new action closes the page unless ClosePage is turned off.
        /// </summary>
        public const bool DEFAULT_CLOSE_PAGE = true;

        private readonly UndoAware<bool> _closePage;

        public CancelChangesClientAction(IActionContainer container) : base(container)
        {
            _closePage = new UndoAware<bool>(this, DEFAULT_CLOSE_PAGE);
        }

        [ModelProperty("ClosePage", RetentionType.Document, SdkName = "closePage", IsPublic = true)]
        public bool ClosePage
        {
            get { return _closePage.Value; }
            set { _closePage.Value = value; }
        }

        protected override string ActionType => "cancelChanges";

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            writer.WriteProperty("closePage", ClosePage);
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            // The context object is passed under "$object" in every case, with no condition on the
            // action's settings.
            WriteContextParameter("$object", writer, context);
        }
    }
}
