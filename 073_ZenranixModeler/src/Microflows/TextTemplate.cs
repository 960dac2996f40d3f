/*
 * Template whose text is translatable: one Text object holds a string per language, and the Text
 * property reads and writes its current text. Checking warns when the text is empty and validates
 * placeholders in every translation against the parameter count, naming the language in each
 * error. It also reports its Text when texts are collected.
 */
using System;
using Zenranix.Modeler.Undo;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows;

[ModelClass("Microflows", name: "TextTemplate", SdkName = "Microflows$TextTemplate")]
public sealed class TextTemplate : Template, IHasTexts
{
    private readonly UndoAware<Text> _textText;

    public override string Text
    {
        get { return TextText.CurrentText; }
        // The change is recorded as an undoable property change named "text".
        set { UndoManager.PropDo(this, "text", () => TextText.CurrentText = value); }
    }


    public override void Check(IProblems problems)
    {
        TextText.WarningIfEmpty(problems, this, "", "Empty template");
        CheckPlaceHolders(GetProject(), problems, this, TextText, Parameters.Count);
        base.Check(problems);
    }

    protected override void ClearText()
    {
        // Every translation is blanked, not only the current one.
        foreach (var textItem in TextText.Items)
        {
            textItem.Text = "";
        }
    }

        
    /// <summary>
    /// Static: it works on any Text, given the project for looking up languages and the object that
    /// errors are reported at.
    /// </summary>
    public static void CheckPlaceHolders(IProject project, IProblems problems, IDocumentObject origin, Text textText, int parameterCount)
    {
        foreach (var translationItem in textText.Items)
        {
            // Translations whose language code is not found in the project settings are skipped;
            // for the others, the language description is appended to the message in brackets.
            var language = project.Settings.LanguageSettings.FindLanguageByCode(translationItem.LanguageCode);
            if (language != null)
            {
                Option<ProblemDescription> placeHolderResult = TemplateUtil.CheckPlaceHolders(translationItem.Text, parameterCount, " [" + language.Description + "]");
                if (placeHolderResult.HasValue)
                {
                    problems.AddError(placeHolderResult.Value).At(origin);
                }
            }
        }
    }

        
    [ModelProperty(name: "Text", retention: RetentionType.Persistent, SdkName = "text")]
    public Text TextText
    {
        get { return _textText.Value; }
        set
        {
            // Null is rejected; the new Text is reparented to this template.
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            _textText.Value = value;
            value.Container = this;
        }
    }

    public TextTemplate(ITemplateContainer container) : base(container)
    {
        _textText = new UndoAware<Text>(this, new Text(this));
    }

    public void CollectTexts(TextOccurrences occurrences)
    {
        if (TextText != null)
        {
            occurrences.AddOccurrence(this, TextText);
        }
    }
}
