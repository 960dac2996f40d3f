/*
 * Adds an optional, translatable label to a conditionally editable widget. The label exists
 * exactly when LabelText is non-null, so ShowLabel and LabelText are one piece of state. Showing
 * the label installs the subclass's default text, and hiding it discards the text. When the label
 * is shown, export wraps the label element and the control in a form-group div; otherwise the base
 * export runs unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    [ModelClass("Forms", "LabeledWidget")]
    public abstract class LabeledWidget : ConditionallyEditableWidget, IHasTexts
    {
        /// <summary>
        /// Undo-aware store for the label text; null means the label is hidden.
        /// </summary>
        private readonly UndoAware<Text> _labelText;

        protected abstract Text GetDefaultLabel();

        protected LabeledWidget(IWidgetContainer container) :
            base(container)
        {
            _labelText = new UndoAware<Text>(this, null);
        }

        #region LabelText

        [ModelProperty("LabelText", RetentionType.Persistent)]
        Text LabelText
        {
            get { return _labelText.Value; }
            set { _labelText.Value = value; }
        }

        #endregion

        /// <summary>
        /// Reading returns null while the label is hidden. Setting it then throws
        /// InvalidOperationException, because there is no text object to write into.
        /// </summary>
        public string Label
        {
            get { return LabelText.Apply(text => text.CurrentText, null); }
            set
            {
                if (LabelText == null)
                    throw new InvalidOperationException("Cannot set label when show label is false.");

                LabelText.CurrentText = value;
            }
        }

        public override bool IsLayoutWidget
        {
            get { return false; }
        }

        public bool ShowLabel
        {
            get { return LabelText != null; }
            // Only a real change replaces the text, so setting true again keeps an edited label
            // instead of resetting it to the default.
            set
            {
                if (value != ShowLabel)
                    LabelText = (value ? GetDefaultLabel() : null);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public sealed override void WriteWidget(IFormWriter formWriter, IExportContext context)
        {
            if (ShowLabel)
            {
                var writer = formWriter.Writer;
                writer.WriteStartElement("div");
                writer.WriteAttributeString("data-zenranix-id", context.GetExportID(this));
                writer.WriteAttributeString("class", StringUtil.Minify("form-group " + GetExportClass()));
                writer.WriteAttributeIfNotEmpty("style", StringUtil.Minify(Style));

                var roles = GetExportRoles();

                if (roles != null)
                    writer.WriteAttributeString("data-zenranix-roles", roles.Select(r => r.ToString()).CompactCommaSeparated());

                // Uses the first enclosing DataView that renders horizontally and splits a
                // 12-column grid by its LabelWidth. Example: LabelWidth 3 gives the label col-sm-3
                // and the control col-sm-9. With no such view, neither element gets a column
                // class.
                var labelInEnclosingDataView = context.FindAllContaining<DataView>(this).FirstOrDefault(view => view.RenderHorizontal)
                    .Apply(view => (int?)view.LabelWidth, null);

                writer.WriteStartElement("label");
                writer.WriteAttributeString("class", "control-label" + (labelInEnclosingDataView.HasValue ? " col-sm-" + labelInEnclosingDataView : ""));
                // LabelText is non-null here because ShowLabel was true; the text for the export's
                // language code is written.
                writer.WriteValue(LabelText.Get(context.LanguageCode));
                writer.WriteEndElement();

                // The control gets its own ID (the widget's, for the subcomponent "control"), because
                // the wrapping div already carries the widget's export ID. -100 is passed when no tab
                // index is set.
                formWriter.WriteWidgetStartElement(context, this, GetClientWidgetType(), FormWriter.GetWidgetProperties(w => WriteWidgetProperties(w, context)), labelInEnclosingDataView.HasValue ? "col-sm-" + (12 - labelInEnclosingDataView) : "", "", this.HasTabIndex ? this.TabIndex : -100, null, tag: ExportTag, subcomponentName: "control");

                WriteWidgetContents(formWriter, context);

                formWriter.WriteWidgetEndElement();

                writer.WriteEndElement();
            }
            else
            {
                base.WriteWidget(formWriter, context);
            }
        }
        protected override void WriteWidgetProperties(Newtonsoft.Json.JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);
            // Tells the client whether the control sits inside the form-group wrapper that
            // WriteWidget writes.
            writer.WriteProperty("insideFormGroup", ShowLabel);
        }

        /// <summary>
        /// A hidden label has no text object, so it reports no occurrence.
        /// </summary>
        public virtual void CollectTexts(TextOccurrences occurrences)
        {
            if (LabelText != null)
                occurrences.AddOccurrence(this, LabelText);
        }
    }
}
