/*
 * Models the close-page action and exports it with type "closePage", keeping the number of pages
 * to close in an undo-aware field that starts at one. The exported settings are written by the
 * shared WriteClosePageProperties extension, not by this class, and this class does not override
 * WriteArgMap.
 */
using Newtonsoft.Json;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ClosePageSettings;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Closes the page, or a number of pages of the page stack.
    /// </summary>
    [ModelClass("Forms", "ClosePageClientAction", SdkName = "Pages$ClosePageClientAction")]
    [UIName("Close page")]
    public sealed class ClosePageClientAction : ClientAction
    {
        /// <summary>
        /// One page by default, so only the current page closes unless the user asks for more.
        /// </summary>
        public const int DEFAULT_NUMBER_OF_PAGES = 1;

        private readonly UndoAware<int> _numberOfPages;

        public ClosePageClientAction(IActionContainer container) : base(container)
        {
            _numberOfPages = new UndoAware<int>(this, DEFAULT_NUMBER_OF_PAGES);
        }

        [ModelProperty("NumberOfPages", RetentionType.Document, SdkName = "numberOfPages", IsPublic = true)]
        public int NumberOfPages
        {
            get { return _numberOfPages.Value; }
            set { _numberOfPages.Value = value; }
        }

        protected override string ActionType => "closePage";

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            this.WriteClosePageProperties(writer);
        }
    }
}
