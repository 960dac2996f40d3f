using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// A request header or body assembled from a text template; variable checks, renames and usages
/// are all handed to the template.
/// </summary>
[ModelClass("Microflows", "CustomRequestHandling", SdkName = "Microflows$CustomRequestHandling")]
public sealed class CustomRequestHandling : RequestHandling, ITemplateContainer
{
    private readonly UndoAware<StringTemplate> _template;

    public CustomRequestHandling(MicroflowAction container)
        : base(container)
    {
        _template = new UndoAware<StringTemplate>(this, new StringTemplate(this));
    }

    [ModelProperty("Template", RetentionType.Content, SdkName = "template")]
    public StringTemplate Template
    {
        get { return _template.Value; }
        set { _template.Value = value; }
    }

    public override bool HasBody => !Template.IsEmpty;

    /// <summary>
    /// The template's parameters see the variables in scope of the action.
    /// </summary>
    public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
    {
        return Container.CreateExpressionContext(expectedTypes);
    }

    public override void Check(IProblems problems)
    {
        Template.Check(problems);
    }

    public override void RenameVariable(string oldName, string newName)
    {
        Template.RenameVariable(oldName, newName);
    }

    public override void CollectVariableUsages(List<string> usages)
    {
        usages.AddRange(Template.GetUsedVariables());
    }
}
