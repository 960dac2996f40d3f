/*
 * Base for microflow templates: a text with numbered placeholders plus an ordered list of
 * parameter expressions that fill them. Subclasses decide how the text is stored. This class owns
 * the parameter list, wraps each change to it in an undo step, checks each parameter, and answers
 * variable renames and usage queries by walking the parameters' expressions. A parameter's place
 * in the list is its placeholder number, so moving or removing one renumbers the ones after it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows;

[ModelClass("Microflows", name: "Template", SdkName = "Microflows$Template")]
public abstract class Template : DocumentObject<ITemplateContainer>, IUseVariable
{
    /// <summary>
    /// Persisted under the name "arguments" through DbParameters; outside callers see it only as a
    /// read-only list.
    /// </summary>
    private readonly UndoAwareList<TemplateParameter> arguments;

    public abstract string Text { get; set; }

    protected abstract void ClearText();

    public ReadOnlyList<TemplateParameter> Parameters
    {
        get
        {
            return arguments.ReadOnly();
        }
    }

    public void Clear()
    {
        // Text and parameters are cleared inside one undo step, so a single undo restores both.
        UndoManager.Do(this, "clear template", () =>
        {
            ClearText();
            arguments.Clear();
        });
    }

    public void AddParameter(TemplateParameter param)
    {
        UndoManager.Do(this, "add parameter", () => arguments.Add(param));
    }

    public void RemoveParameter(TemplateParameter param)
    {
        UndoManager.Do(this, "remove parameter", () => arguments.Remove(param));
    }
        
    public void MoveUp(TemplateParameter param)
    {
        UndoManager.Do(this, "move parameter up", () =>  arguments.MoveUp(param)); 
    }
        
    public void MoveDown(TemplateParameter param)
    {
        UndoManager.Do(this, "move parameter down", () => arguments.MoveDown(param));
    }

    public IMicroflowExpressionContext GetMicroflowExpressionContext()
    {
        // Parameter expressions are edited and post-processed in this context, which expects a
        // string result.
        return Container.CreateExpressionContext(DataType.String);
    }

    public virtual void Check(IProblems problems)
    {
        foreach (var p in arguments)
        {
            p.Check(problems);
        }
    }

    [ModelProperty(name: "Parameters", retention: RetentionType.Persistent, SdkName = "arguments")]
    private IList<TemplateParameter> DbParameters { get { return arguments; } }

    protected Template(ITemplateContainer container): base(container)
    {
        arguments = new UndoAwareList<TemplateParameter>(this);
    }


    #region UseVariable Members

    /// <summary>
    /// Parameters without an expression are skipped; every other expression is replaced by the one
    /// RenameVariable returns.
    /// </summary>
    public void RenameVariable(string oldName, string newName)
    {
        foreach (TemplateParameter param in arguments)
        {
            if (param.Expression != null)
                param.Expression = param.Expression.RenameVariable(oldName, newName);
        }
    }

    /// <summary>
    /// Names are collected in first-seen order with duplicates dropped, so a variable used by two
    /// parameters appears once.
    /// </summary>
    public IList<string> GetUsedVariables()
    {
        IList<string> vars = new List<string>();

        foreach (TemplateParameter param in arguments)
        {
            if (param.Expression != null)
            {
                foreach (var use in param.Expression.GetReferredVariables())
                {
                    if (!vars.Contains(use))
                        vars.Add(use);
                }
            }
        }

        return vars;
    }

    #endregion
}
