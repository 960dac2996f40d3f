/*
 * Defines the base for text inputs on a login page, such as the user name and password boxes. The
 * optional label and the required placeholder are translatable texts kept in undo-aware fields.
 * LabelWidth also serves as the layout switch. A positive width places the label and the input
 * side by side in grid columns, while zero stacks them. Subclasses supply the default label, a
 * type class and optionally the input type.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

#nullable enable
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login;

[ModelClass("Forms", "LoginTextBox", SdkName = "Pages$LoginTextBox")]
public abstract class LoginTextBox : Widget, IHasTexts
{
    public const bool DEFAULT_RENDER_HORIZONTAL = true;
    public const int DEFAULT_LABEL_WIDTH = 3;

    private readonly UndoAware<Text?> _labelText;
    private readonly UndoAware<int> _labelWidth;
    private readonly UndoAware<Text> _placeholderText;

    [ModelProperty("Label", RetentionType.Owned, SdkName = "label", Optional = true)]
    public Text? LabelText
    {
        get => _labelText.Value;
        set
        {
            // Setting null removes the label, so ShowLabel becomes false. A non-null text is
            // attached to this widget as its container.
            _labelText.Value = value;
            if (value != null)
            {
                value.Container = this;
            }
        }
    }

    [ModelProperty("LabelWidth", RetentionType.Owned, SdkName = "labelWidth")]
    public int LabelWidth
    {
        get => _labelWidth.Value;
        set => _labelWidth.Value = value;
    }

    public string? Label
    {
        get => LabelText.Apply(text => text.CurrentText);
        set
        {
            // A label must exist before its text can be set; call SetShowLabel(true, ...) first.
            if (LabelText == null)
            {
                throw new InvalidOperationException("Cannot set label when show label is false.");
            }
            LabelText.CurrentText = value;
        }
    }

    public bool RenderHorizontal
    {
        // Horizontal rendering has no field of its own and is encoded as a positive label width.
        get => _labelWidth.Value > 0;
        set
        {
            // The width changes only when the mode flips. Setting true while already horizontal
            // keeps a custom width such as 5, and turning it on from 0 restores 3.
            if (RenderHorizontal != value)
            {
                _labelWidth.Value = value ? DEFAULT_LABEL_WIDTH : 0;
            }
        }
    }

    public bool ShowLabel => LabelText != null;

    public void SetShowLabel(bool value, string languageCode)
    {
        if (value != ShowLabel)
        {
            // Turning the label on creates a new text in the given language holding the subclass's
            // default label. Turning it off drops the existing label text.
            LabelText = value ? new Text(null, languageCode, GetDefaultLabel()) : null;
        }
    }

    protected abstract string GetDefaultLabel();

    protected abstract string GetWidgetTypeClass();


    [ModelProperty("Placeholder", RetentionType.Owned, SdkName = "placeholder")]
    public Text PlaceholderText
    {
        get => _placeholderText.Value;
        set
        {
            // The placeholder is mandatory, unlike the label.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            _placeholderText.Value = value;
            value.Container = this;
        }
    }

    public string Placeholder
    {
        get => PlaceholderText.Apply(text => text.CurrentText);
        set => PlaceholderText.CurrentText = value;
    }

    protected virtual string GetInputType()
    {
        return "text";
    }

    private bool HasWrappingDiv
    {
        get { return LabelWidth > 0; }
    }

    public override void WriteWidget(IFormWriter formWriter, IWebExportContext context)
    {
        var writer = formWriter.Writer;

        if (ShowLabel)
        {
            writer.WriteStartElement("div");
            writer.WriteAttributeString("data-zenranix-id", context.GetExportID(this));
            // With LabelWidth 0 the class string is "form-group <type class> no-columns <export
            // class>" before Minify is applied.
            writer.WriteAttributeString("class", ("form-group " + GetWidgetTypeClass() + " " + (HasWrappingDiv ? "" : "no-columns ") + GetExportClass(context)).Minify());
            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "data-style", this.GetStyle().PrepareInlineCssObject());
            {
                writer.WriteStartElement("label");
                // The label and input share a 12-column grid. With LabelWidth 3 the label gets
                // col-sm-3 and the input wrapper gets col-sm-9.
                writer.WriteAttributeString("class", "control-label" + (HasWrappingDiv ? " col-sm-" + LabelWidth : ""));
                writer.WriteAttributeString("for", context.GetExportID(this));
                // The label value is written once for each language through the export context.
                context.WriteTranslatable(writer, languageCode => writer.WriteValue(LabelText.Get(languageCode)));
                writer.WriteEndElement();
            }

            if (HasWrappingDiv)
            {
                writer.WriteStartElement("div");
                writer.WriteAttributeString("class", "col-sm-" + (12 - LabelWidth));
            }

            // When horizontal, the input sits inside the column div; otherwise it sits directly in
            // the form-group div.
            WriteInput(formWriter, context);

            if (HasWrappingDiv)
            {
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        else
        {
            WriteInput(formWriter, context);
        }
    }

    private void WriteInput(IFormWriter formWriter, IWebExportContext context)
    {
        var writer = formWriter.Writer;
        writer.WriteStartElement("input");
        writer.WriteAttributeString("type", GetInputType());
        writer.WriteAttributeString("id", context.GetExportID(this));
        // With a label, the outer div already carries the export class and style, so the input
        // gets only form-control. Without a label, the input must carry them itself.
        if (ShowLabel)
        {
            writer.WriteAttributeString("class", "form-control");
        }
        else
        {
            writer.WriteAttributeString("class", ("form-control " + GetExportClass(context)).Minify());
            XmlWriterUtil.WriteAttributeIfNotEmpty(writer, "data-style", this.GetStyle().PrepareInlineCssObject());
        }

        if (HasTabIndex)
        {
            writer.WriteAttributeString("tabindex", TabIndex.ToString());
        }

        {
            // The placeholder attribute is written for each language before the input element is
            // closed.
            context.WriteTranslatable(writer, languageCode => writer.WriteAttributeString("placeholder", PlaceholderText.Get(languageCode)));
            // These attributes ask browsers not to auto-correct or capitalize what is typed.
            writer.WriteAttributeString("autocorrect", "off");
            writer.WriteAttributeString("autocapitalize", "none");
            writer.WriteEndElement();
        }
    }

    protected LoginTextBox(IWidgetContainer container) : base(container)
    {
        // A new widget starts with no label, a label width of 3 (horizontal) and an empty
        // placeholder text owned by this widget.
        _labelText = new UndoAware<Text?>(this, null);
        _labelWidth = new UndoAware<int>(this, DEFAULT_LABEL_WIDTH);
        _placeholderText = new UndoAware<Text>(this, new Text(this));
    }

    public virtual void CollectTexts(TextOccurrences occurrences)
    {
        // The label is reported only while it is shown, so hidden labels are left out of text
        // collection.
        if (LabelText != null)
        {
            occurrences.AddOccurrence(this, LabelText);
        }
        if (PlaceholderText != null)
        {
            occurrences.AddOccurrence(this, PlaceholderText);
        }
    }
}
