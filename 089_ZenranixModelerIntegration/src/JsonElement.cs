/*
 * JSON node of the element tree. It adds an undo-aware OriginalValue string, a check for the array
 * kind, and debug and formatted printouts from JsonPrinter. It takes its display name from the
 * local name of its path's last step.
 */
using System;
using System.Diagnostics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [DebuggerDisplay("{DebuggerPrint, nq}")]
    [ModelClass("JsonStructures", "JsonElement", SdkName = "JsonStructures$JsonElement")]
    public sealed class JsonElement : Element, IJsonElement
    {
        #region Variables

        private readonly UndoAware<string> _originalValue;

        #endregion Variables

        #region Constants

        public const string DEFAULT_ORIGINAL_VALUE = "";

        #endregion Constants

        public override string DisplayName { get { return LocalName; } }

        /// <summary>
        /// Array is a kind checked only here, so the base class's kind checks such as
        /// IsObjectOrValueType return false for arrays.
        /// </summary>
        public bool IsArray { get { return ElementType == ElementType.Array; } }

        public string DebuggerPrint { get { return JsonPrinter.GetDebuggerPrint(this); } }

        public string FormattedPrint { get { return JsonPrinter.GetFormattedPrint(this); } }

        public override LegacyElementNode LegacyCreateElementNode(bool isImport)
        {
            return new LegacyJsonElementNode(this, isImport);
        }

        /// <summary>
        /// Only JSON content has a path here; any other content type yields null.
        /// </summary>
        public override IElementPath GetPath(ContentType contentType)
        {
            if(contentType != ContentType.Json)
                return null;

            return Path;
        }

        /// <summary>
        /// Relies on the base constructor for all element defaults and adds only the original
        /// value, which starts empty.
        /// </summary>
        public JsonElement(IDocumentObject container)
            : base(container)
        {
            _originalValue = new UndoAware<string>(this, DEFAULT_ORIGINAL_VALUE, false);
        }

        #region Sdk properties

        [ModelProperty("OriginalValue", RetentionType.Micro, SdkName = "originalValue")]
        public string OriginalValue
        {
            get { return _originalValue.Value; }
            set { _originalValue.Value = value; }
        }

        #endregion Sdk properties
    }
}
