/*
 * Models a named layout placeholder as a widget. Its identifier joins the containing layout's
 * identifier with the widget's name, so it follows renames of either, and it is null when the
 * widget's document is not a layout. Its only stored value is a legacy type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
    /// <summary>
    /// A named place in a layout that a page calling the layout fills with a widget.
    /// </summary>
    [ModelClass("Forms", "Placeholder", SdkName = "Pages$Placeholder")]
    public sealed class Placeholder : Widget, IIdentifiable
    {
        /// <summary>
        /// Starts as Normal until a value is set.
        /// </summary>
        private readonly UndoAware<OldPlaceholderType> _oldType;

        public Placeholder(IWidgetContainer container) : base(container)
        {
            _oldType = new UndoAware<OldPlaceholderType>(this, OldPlaceholderType.Normal);
        }

        /// <summary>
        /// Stored under the model name Type while the C# property is OldType, and, unlike the rest
        /// here, with no SdkName.
        /// </summary>
        [ModelProperty("Type", RetentionType.Persistent)]
        public OldPlaceholderType OldType
        {
            get { return _oldType.Value; }
            set { _oldType.Value = value; }
        }

        public PlaceholderIdentifier Identifier
        {
            get
            {
                var layout = GetDocument() as Layout;
                // Built anew on each read. For example, a placeholder named Main gives an
                // identifier from its layout's identifier and Main.
                return layout == null ? null : new PlaceholderIdentifier(layout.Identifier, Name);
            }
        }

        Identifier IIdentifiable.Identifier => Identifier;

        /// <summary>
        /// The identifier the arguments of a layout call name this placeholder by (see
        /// <see cref="FormCallArgument.ParameterId"/>).
        /// </summary>
        public PlaceholderIdentifier LayoutParameterIdentifier => Identifier;

        public override bool HasTabIndex => false;

        public override bool IsLayoutWidget => true;

        public override string GetNamePrefix() => "placeholder";

        public override string GetHelpPageName() => "placeholder";
    }
}
