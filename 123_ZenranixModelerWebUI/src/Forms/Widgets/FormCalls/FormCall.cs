/*
 * Holds a call from a page element to another form of type TForm, identified by a TFormIdentifier,
 * together with named arguments that hand widgets to that form. The identifier and the argument
 * list are kept in UndoAware wrappers owned by this object. The list is saved through DbArguments
 * and read by other code through Arguments. Check reports a missing target, then any call cycle
 * found by FindRecursionPath, then whatever each argument reports. Removing or replacing a widget
 * is passed on to each argument, and CollectUsages records the target form as a usage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.SelectorForms;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
  public abstract class FormCall<TForm, TFormIdentifier> : DocumentObject<IFormsElementContainer>, IFormCall, IHasUsages
    where TForm : class, IFormBase, IIdentifiable
    where TFormIdentifier : Identifier<TForm>
  {
    private readonly UndoAware<TFormIdentifier> _formId;
    private readonly UndoAwareList<FormCallArgument> arguments;

    protected FormCall(IFormsElementContainer container, TFormIdentifier formId)
      : base(container)
    {
      _formId = new UndoAware<TFormIdentifier>(this, formId);
      arguments = new UndoAwareList<FormCallArgument>(this);
    }

    protected FormCall(IFormsElementContainer container)
      : this(container, null)
    {
    }

    public TForm Form
    {
      get
      {
        return FormId.ApplyResolve(this);
      }
    }

    IFormBase IFormCall.Form => Form;

    public virtual TFormIdentifier FormId
    {
      get
      {
        return _formId.Value;
      }
      set
      {
        // Clearing the target also empties the argument list, before the new value is stored.
        if (value == null)
          arguments.Clear();

        _formId.Value = value;
      }
    }

    Identifier IFormCall.FormId
    {
      get
      {
        return FormId;
      }
    }

    [ModelProperty("Arguments", RetentionType.AlwaysSave)]
    protected IList<FormCallArgument> DbArguments
    {
      get
      {
        return arguments;
      }
    }

    public IEnumerable<FormCallArgument> Arguments
    {
      get
      {
        return arguments;
      }
    }

    public void Check(IProblems problems)
    {
      if (FormId == null)
      {
        problems.LegacyAddError("No {0} specified.", Description.Type(typeof(TForm), true)).At(this);
        // Without a target, neither the cycle search nor the argument checks run, so only this one
        // error is reported.
        return;
      }

      IList<IFormBase> path = FindRecursionPath();
      if (path != null)
        problems.LegacyAddError("A cycle was found: {0}.", path.Separated(" > ")).At(this);

      foreach (FormCallArgument arg in arguments)
        arg.Check(problems);
    }

    public IList<IFormBase> FindRecursionPath()
    {
      // The search starts from the form that contains this call, so a call leading back to that
      // form counts as a cycle.
      return FindRecursionPath(Form, this.FindContaining<IFormBase>().Singleton());
    }

    /// <summary>
    /// Depth-first search through the calls of the same generic FormCall type inside each form,
    /// with beenThere holding the current path. If page A calls B and B calls A, the path grows to
    /// [A, B]. The call to A then finds A already in the path and returns [A, B, A], reported as "A
    /// &gt; B &gt; A". The first cycle found is the one returned.
    /// </summary>
    static IList<IFormBase> FindRecursionPath(IFormBase form, IList<IFormBase> beenThere)
    {
      if (form == null)
        return null;

      if (beenThere.Contains(form))
        return beenThere.Concat(form.Singleton()).ToList();

      beenThere.Add(form);

      IList<IFormBase> foundCycle =
        form.GetAllStorageObjects<FormCall<TForm, TFormIdentifier>>().Select(fw => FindRecursionPath(fw.Form, beenThere)).
        FirstOrDefault(path => path != null);

      // Popping the form after its calls are searched keeps the list a single path. Without this
      // step, a form reached along two separate branches would be reported as a cycle.
      beenThere.Remove(form);

      return foundCycle;
    }

    void IHasUsages.CollectUsages(AddUsageCallback addUsage)
    {
        CollectUsages(new UsagesInfo(addUsage));
    }

    private void CollectUsages(UsagesInfo usages)
    {
      usages.AddUsage(this, FormId, "");
    }

    public void RemoveChild(IFormsElement child)
    {
      // A copy: the argument of the child is removed from the call.
      foreach (FormCallArgument arg in arguments.ToList())
        arg.RemoveChild(child);
    }

    public void ReplaceChild(IWidget child, IWidget replacement)
    {
      foreach (FormCallArgument arg in arguments)
        arg.ReplaceChild(child, replacement);
    }

    public void AddFormCallArgument(string parameterName, [NotNull] Widget argument, bool fix = true)
    {
      Validate.ArgumentNotNull(argument, "argument");

      // Parameter names must be unique within the call, so a duplicate fails validation before
      // anything is added.
      Validate.Argument(arguments.All(a => a.ParameterName != parameterName), "parameterName");

      FormCallArgument newarg = new FormCallArgument(this, parameterName);
      arguments.Add(newarg);
      // The argument is already in the list when its widget is set. The fix flag decides whether
      // the widget goes through Widget or into StorageWidget.
      if (fix)
        newarg.Widget = argument;
      else
        newarg.StorageWidget = argument;
    }

    public void RemoveArgument(string placeholderName)
    {
      // Removes every argument with this parameter name; finding none is not an error.
      ListUtil.RemoveAll(arguments, a => a.ParameterName == placeholderName);
    }

    public void RemoveArgument(FormCallArgument argument)
    {
      arguments.Remove(argument);
    }
  }
}
