/*
 * Defines a document template label whose text comes from an attribute. Only the nine scalar
 * attribute types listed in allowedTypes are allowed. It takes part in styling with font settings
 * only: it is not a root and has no border or background. FormattingInfo is a plain field that is
 * always non-null and owned by the label. Check chains the base attribute checks, the formatting
 * checks, an XHTML rule and an SVG enumeration check. Height depends only on the style's font and
 * is cached for GetHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Properties;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "DynamicLabel", SdkName = "DocumentTemplates$DynamicLabel")]
    [UIName("Dynamic label")]
    [DefaultProperty("Name")]
    public sealed class MxDynamicLabel : AttributeWidget, IHasStyling
    {
        /// <summary>
        /// Result of the last ComputeHeight; 0 before the first layout pass.
        /// </summary>
        internal int widgetHeight = 0;
        /// <summary>
        /// A single static list shared by every label and returned as is by GetAllowedTypes, so
        /// callers receive the same instance each time.
        /// </summary>
        private static readonly List<Type> allowedTypes =
            ListUtil.New<Type>(typeof(AutoNumberAttributeType),
                               typeof(BooleanAttributeType),
                               typeof(DecimalAttributeType),
                               typeof(DateTimeAttributeType),
                               typeof(EnumerationAttributeType),
                               typeof(HashedStringAttributeType),
                               typeof(IntegerAttributeType),
                               typeof(LongAttributeType),
                               typeof(StringAttributeType));

        protected override string GetNamePrefix()
        {
            return "textContainer";
        }

        public override List<Type> GetAllowedTypes()
        {
            return allowedTypes;
        }

        /// <summary>
        /// Styling capabilities: not a root, with font styling only. Because there is no border
        /// styling, GetBorderRectangle returns Rectangle.Empty.
        /// </summary>
        public bool IsRoot
        {
            get { return false; }
        }

        public bool HasFontStyling
        {
            get { return true; }
        }

        public bool HasBorderAndBackgroundStyling
        {
            get { return false; }
        }

        public Rectangle GetBorderRectangle()
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// Default value for <see cref="RenderXHTML"/>
        /// </summary>
        public const bool DEFAULT_RENDER_XHTML = false;

        readonly UndoAware<MxStyle> _style;
        readonly UndoAware<bool> _renderXHTML;
        private FormattingInfo formattingInfo;

        /// <summary>
        /// The style starts as a fresh MxStyle owned by this label. FormattingInfo is created
        /// directly and is not undo-aware, unlike the style and the XHTML flag.
        /// </summary>
        public MxDynamicLabel(IWidgetContainer container) : base(container)
        {
            _style = new UndoAware<MxStyle>(this, new MxStyle(this), false);
            _renderXHTML = new UndoAware<bool>(this, DEFAULT_RENDER_XHTML, false);
            formattingInfo = new FormattingInfo(this);
        }

        /// <summary>
        /// The text formatting information for the text field.
        /// </summary>
        public override MxStyle Style
        {
            get { return _style.Value; }
            set
            {
                // Null is rejected so that Style.GetFont in ComputeHeight always has a style to
                // read; the new style is then re-owned by this label.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                _style.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Is this label allowed to interpret HTML/XHTML? TechnicalTerm: nBSP ('&nbsp;'), square
        /// brackets ('[%CurrentDateTime%]'), bold, links etc.
        /// </summary>
        [ModelProperty("RenderHTML", RetentionType.All, SdkName = "renderXHTML")]
        public bool RenderXHTML
        {
            get { return _renderXHTML.Value; }
            set { _renderXHTML.Value = value; }
        }

        /// <summary>
        /// This property defines a dynamic formatting property that will only be evaluated when applying the document template.
        /// </summary>
        [ModelProperty("FormattingInfo", RetentionType.All, SdkName = "formattingInfo")]
        public FormattingInfo FormattingInfo
        {
            get
            {
                return formattingInfo;
            }
            // Null is rejected and the container is reset, keeping formattingInfo non-null for
            // Check.
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                formattingInfo = value;
                formattingInfo.Container = this;
            }
        }

        /// <summary>
        /// The XHTML rule only fires when the attribute path resolves: RenderXHTML on an Integer
        /// attribute gives CE0425, while an unresolved path gives no error here.
        /// </summary>
        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            formattingInfo.Check(problems);

            if (RenderXHTML)
            {
                if (AttributePath.ResolveNullable(this) is IAttr attr && !(attr.Type is StringAttributeType))
                {
                    problems.AddError(ProblemDescriptions.CE0425__RENDER_XHTML_CAN_ONLY_BE_TRUE_FOR_ATTRIBUTES_OF_TYPE_STRING)
                        .At(this);
                }
            }

            SvgUtil.CheckEnumerationForSvg(problems, this, this.FormattingInfo, this.AttributePath);
        }

        internal override int ComputeHeight(Graphics graphics, int width)
        {
            // Measures fixed sample text in the style's font, so width and the real attribute
            // value make no difference. A measured 14.7 becomes 14 through the int cast.
            int height = (int) graphics.MeasureString("DUMMY", Style.GetFont()).Height;
            widgetHeight = height;
            return widgetHeight;
        }

        protected internal override int GetHeight()
        {
            return widgetHeight;
        }
        
        public override string GetHelpPageName()
        {
            return "dynamic-label-document-template";
        }
    }
}
