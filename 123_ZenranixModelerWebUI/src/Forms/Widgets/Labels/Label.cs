/*
 * Text widget whose translatable caption is exported as an HTML label or h1 to h6 element, chosen
 * by the render mode. Caption edits go through the undo manager and the render mode lives in an
 * undo-aware holder, so both changes can be undone. WriteWidget writes class, style, export id and
 * optional roles, then the caption in the export language, turning line breaks into br elements.
 * Check warns on an empty caption, and CollectTexts registers it for translation.
 */
using System;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Labels
{
    [ModelClass("Forms", "Label")]
    public class Label : ConditionallyVisibleWidget, IHasTexts
    {
        private const string DEFAULT_CAPTION_TEXT = "Label";

        #region Member Variables & Initialization

        private Text captionText;

        public Label(IWidgetContainer container)
            : base(container)
        {
            // A new label starts with the caption "Label" in en_US.
            this.captionText = new Text(this, "en_US", DEFAULT_CAPTION_TEXT);
            _renderMode = new UndoAware<LabelRenderMode>(this, LabelRenderMode.Normal);
        }

        /// <summary>
        /// The form the toolbox calls for a new widget (init); a label starts with the caption
        /// "Label" either way.
        /// </summary>
        public Label(IWidgetContainer container, bool init)
            : this(container)
        {
        }

        #endregion

        #region Properties

        public string Caption
        {
            get { return captionText.CurrentText; }
            // Recorded as the undoable property "caption"; only the text for the current language
            // changes.
            set { UndoManager.PropDo(this, "caption", () => captionText.CurrentText = value); }
        }

        [ModelProperty("Caption", RetentionType.OwnedReference)]
        public Text CaptionText
        {
            get { return captionText; }
            // Replaces the whole Text object and bypasses the undo manager.
            internal set { captionText = value; }
        }

        private readonly UndoAware<LabelRenderMode> _renderMode;

        [ModelProperty("RenderMode", RetentionType.Value)]
        public LabelRenderMode RenderMode { get { return _renderMode.Value; } set { _renderMode.Value = value; } }
        #endregion

        #region Properties

        public override bool HasTabIndex
        {
            get { return false; }
        }

        public override bool IsLayoutWidget
        {
            get { return false; }
        }

        #endregion
        #region Methods

        public void CollectTexts(TextOccurrences occurrences)
        {
            occurrences.AddOccurrence(this, captionText);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            captionText.WarningIfEmpty(problems, this, "Caption", "Empty caption");
        }

        public override void WriteWidget(IFormWriter formWriter, IExportContext context)
        {
            XmlTextWriter xtw = formWriter.Writer;
            xtw.WriteStartElement(GetElementName());
            xtw.WriteAttributeIfNotEmpty("class", GetExportClass().Minify());
            xtw.WriteAttributeIfNotEmpty("style", Style.Minify());
            xtw.WriteAttributeString("data-zenranix-id", context.GetExportID(this));
            // The roles attribute is written only when roles are returned, as a comma-separated
            // list.
            var roles = GetExportRoles();
            if (roles != null)
                xtw.WriteAttributeString("data-zenranix-roles", StringUtil.Join(",", roles.Select(r => r.ToString())));

            var caption = CaptionText.Get(context.LanguageCode);
            // Splits on CRLF or LF and keeps empty parts. For example "A\n\nB" gives ["A", "",
            // "B"], written as A, br, br, B, so blank lines survive.
            var lines = caption.Split(new[] {"\r\n", "\n"}, StringSplitOptions.None);

            for (var i = 0; i < lines.Length; i++)
            {
                // A break goes before every line except the first, so there is no leading or
                // trailing br.
                if (i > 0)
                {
                    xtw.WriteStartElement("br");
                    xtw.WriteEndElement();
                }
                xtw.WriteValue(lines[i]);
            }

            xtw.WriteEndElement();
        }

        private string GetElementName()
        {
            switch (RenderMode)
            {
                case LabelRenderMode.Normal:
                    return "label";
                case LabelRenderMode.Heading1:
                    return "h1";
                case LabelRenderMode.Heading2:
                    return "h2";
                case LabelRenderMode.Heading3:
                    return "h3";
                case LabelRenderMode.Heading4:
                    return "h4";
                case LabelRenderMode.Heading5:
                    return "h5";
                case LabelRenderMode.Heading6:
                    return "h6";
            }
            // Any render mode not listed above cannot be exported.
            throw new ArgumentOutOfRangeException();
        }
        
        #endregion

        #region Documentation
        
        public override string GetHelpPageName()
        {
            // The help page shares its name with the default caption.
            return DEFAULT_CAPTION_TEXT;
        }

        #endregion
    }
}
