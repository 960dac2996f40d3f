/*
 * Holds one Content string for a consumed REST service in an undo-aware field that starts from
 * DEFAULT_CONTENT.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "OpenApiFile", SdkName = "Rest$OpenApiFile")]
    public sealed class OpenApiFile : DocumentObject<ConsumedRestService>
    {
        [ModelProperty("Content", RetentionType.Persistent, SdkName = "content")]
        public string Content
        {
            get => _content.Value;
            // Reads and writes go through the UndoAware wrapper rather than a plain field, which
            // keeps edits inside the model's undo handling.
            set => _content.Value = value;
        }

        public const string DEFAULT_CONTENT = "";

        private readonly UndoAware<string> _content;

        public OpenApiFile(ConsumedRestService container) : base(container)
        {
            _content = new UndoAware<string>(this, DEFAULT_CONTENT);
        }
    }
}
