/*
 * Label that splits its text into normal and highlighted parts for the search text, then hands
 * those parts to the platform handler to draw.
 */
using System.Collections.Generic;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;

namespace Zenranix.Modeler.Controls.Highlighting;

[Handler(typeof(IHighlightingLabelHandler))]
public class HighlightingLabel : EtoLabel
{
    private string text;
    private string highlightText;

    private new IHighlightingLabelHandler Handler => (IHighlightingLabelHandler)base.Handler;

    public override string Text
    {
        get => text;
        set
        {
            // Changing either Text or HighlightText recomputes the parts. Setting an equal value
            // does nothing, so bindings that resend the same value cause no redraw.
            if (text != value)
            {
                text = value;

                UpdateTextParts();
            }
        }
    }

    public string HighlightText
    {
        get => highlightText;
        set
        {
            if (highlightText != value)
            {
                highlightText = value;

                UpdateTextParts();
            }
        }
    }

    /// <summary>
    /// Binding for HighlightText with no change event, so it only carries values from a source into
    /// the label.
    /// </summary>
    public BindableBinding<HighlightingLabel, string> HighlightTextBinding => new BindableBinding<HighlightingLabel, string>(this, c => c.HighlightText, (c, v) => c.HighlightText = v, null, null);

    private void UpdateTextParts()
    {
        var textParts = HighlightingTextPartHelper.GetTextParts(Text, HighlightText);
        Handler.UpdateContent(textParts);
    }
    public interface IHighlightingLabelHandler : Label.IHandler
    {
        void UpdateContent(IEnumerable<HighlightingTextPart> textParts);
    }
}
