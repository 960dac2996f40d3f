/*
 * Defines a named model document that holds a regular expression string and an export level, each
 * kept in an UndoAware wrapper that the constructor creates with an empty expression and the
 * Hidden level. A companion service type gives this document kind its display name and builds its
 * identifier from the owning module's identifier and the document name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.RegularExpressions
{
    [ModelClass("RegularExpressions", "RegularExpression", SdkName = "RegularExpressions$RegularExpression")]
    public sealed class RegularExpression : NamedDocument, IHasExportLevel
    {
        public const string DEFAULT_REG_EX = "";
        private readonly UndoAware<string> _regEx;

        public RegularExpression(IFolder container, string name) : base(container, name)
        {
            _regEx = new UndoAware<string>(this, DEFAULT_REG_EX, false);
            _exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden, false);
        }

        /// <summary>
        /// This private constructor passes an empty name to the public constructor, so objects
        /// built through it start with no name but the same defaults.
        /// </summary>
        [UsedImplicitly]
        private RegularExpression(IFolder container) : this(container, "")
        {
        }

        [ModelProperty("Expression", RetentionType.SavedAndRestored, SdkName = "regEx")]
        public string RegEx {
            get { return _regEx.Value; }
            set { _regEx.Value = value; }
        }

        private readonly UndoAware<ExportLevel> _exportLevel;

        /// <summary>
        /// Whether the regular expression is visible outside a protected module; hidden by default.
        /// </summary>
        [ModelProperty("ExportLevel", RetentionType.SavedAndRestored, SdkName = "exportLevel")]
        public ExportLevel ExportLevel
        {
            get { return _exportLevel.Value; }
            set { _exportLevel.Value = value; }
        }

        /// <summary>
        /// This returns the same fixed help page key for every instance, whatever its expression or
        /// export level.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "regular-expressions";
        }
    }

    [Utility.Service]
    public class RegularExpressionDocumentType : NamedDocumentType<RegularExpression>
    {
        public override LocalizableString Name
        {
            get { return (LocalizableString)"Regular expression"; }
        }

        /// <summary>
        /// The identifier pairs the module's identifier with the given name.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new RegularExpressionIdentifier(module.Identifier, name);
        }
    }
}
