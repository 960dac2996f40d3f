/*
 * Models the save-changes action and exports it with type "saveChanges". It writes two flags,
 * closePage and syncAutomatically, each kept in an undo-aware field with its default from the
 * constants. The context object is always passed as "$object". It follows
 * CancelChangesClientAction and adds only the sync flag.
 */
using Newtonsoft.Json;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Commits the changed objects of the page (or the context) and may close the page.
    /// </summary>
    [ModelClass("Forms", "SaveChangesClientAction", SdkName = "Pages$SaveChangesClientAction")]
    [UIName("Save changes")]
    public sealed class SaveChangesClientAction : ClientAction
    {
        /// <summary>
        /// Saving closes the page by default.
        /// </summary>
        public const bool DEFAULT_CLOSE_PAGE = true;
        /// <summary>
        /// Saving does not synchronize unless this is turned on.
        /// </summary>
        public const bool DEFAULT_SYNC_AUTOMATICALLY = false;

        private readonly UndoAware<bool> _closePage;
        private readonly UndoAware<bool> _syncAutomatically;

        public SaveChangesClientAction(IActionContainer container) : base(container)
        {
            _closePage = new UndoAware<bool>(this, DEFAULT_CLOSE_PAGE);
            _syncAutomatically = new UndoAware<bool>(this, DEFAULT_SYNC_AUTOMATICALLY);
        }

        [ModelProperty("ClosePage", RetentionType.Document, SdkName = "closePage", IsPublic = true)]
        public bool ClosePage
        {
            get { return _closePage.Value; }
            set { _closePage.Value = value; }
        }

        /// <summary>
        /// On native (offline) pages: synchronize with the server right after saving.
        /// </summary>
        [ModelProperty("SyncAutomatically", RetentionType.Document, SdkName = "syncAutomatically", IsPublic = true)]
        public bool SyncAutomatically
        {
            get { return _syncAutomatically.Value; }
            set { _syncAutomatically.Value = value; }
        }

        protected override string ActionType => "saveChanges";

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            // Both flags are written every time, even at their defaults, so the exported config
            // always carries both keys.
            writer.WriteProperty("closePage", ClosePage);
            writer.WriteProperty("syncAutomatically", SyncAutomatically);
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            // The context object is passed in every case, as in CancelChangesClientAction.
            WriteContextParameter("$object", writer, context);
        }
    }
}
