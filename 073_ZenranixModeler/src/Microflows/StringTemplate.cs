/*
 * Template whose text is one plain string, kept undoable, and checked so that every placeholder
 * number fits the parameter list.
 */
using System;
using Zenranix.Modeler.Undo;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows;

[ModelClass("Microflows", name: "StringTemplate", SdkName = "Microflows$StringTemplate")]
public sealed class StringTemplate : Template
{
    public bool IsEmpty
    {
        get { return String.IsNullOrEmpty(Text); }
    }

    public const string DEFAULT_TEXT = "";

    private readonly UndoAware<string> _text;

    public override string Text
    {
        get { return _text.Value; }
        // Edits from the model go through the undo manager as a property change named "text".
        set { UndoManager.PropDo(this, "text", () => _text.Value = value); }
    }

    public override void Check(IProblems problems)
    {
        base.Check(problems);
        // An empty language suffix is passed because there is only one text; any problem found is
        // reported at this template.
        Option<ProblemDescription> hasValue = TemplateUtil.CheckPlaceHolders(Text, Parameters.Count, "");
        problems.AddErrorIfHasValue(hasValue).At(this);
    }

    protected override void ClearText()
    {
        Text = DEFAULT_TEXT;
    }

    [ModelProperty(name: "Text", retention: RetentionType.Persistent, SdkName = "text")]
    private string DbText { get { return _text.Value; } set { _text.Value = value; } }

        
    public StringTemplate(ITemplateContainer container) : base(container)
    {
        _text = new UndoAware<string>(this, DEFAULT_TEXT);
    }
}
