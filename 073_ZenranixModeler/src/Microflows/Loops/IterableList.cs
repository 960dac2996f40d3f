/*
 * Describes a loop that runs once for each item of a list variable in the enclosing loop's scope.
 * It holds two undo-tracked names: the list variable to iterate over and the per-item loop
 * variable. The item's type is never stored; it is re-derived from the list variable's entity
 * every time it is read. Check reports missing or wrongly typed names, and Draw paints the
 * source's badge. ListLoopFormPart binds both names to editor controls through getter/setter
 * pointers, so edits write straight into the IterableList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Loops
{
  [ModelClass("Microflows", "IterableList", SdkName = "Microflows$IterableList")]
  [UIName("For each (item in the list)")]
  public sealed class IterableList : LoopSource, IVariableSource
  {
    public const string SUGGESTED_NAME = "Iterator";
    public const string DEFAULT_LIST_VARIABLE_NAME = "";
    public const string DEFAULT_VARIABLE_NAME = "";

    private readonly UndoAware<string> _listVariableName;
    private readonly UndoAware<string> _variableName; 

    public Variable CreateLoopVariable()
    {
      // With no name set, callers get no variable at all rather than one with an empty name.
      if (string.IsNullOrEmpty(VariableName))
        return null;

      return new Variable(VariableName, VariableDataType, true);
    }

    public DataType VariableDataType
    {
      get
      {
        // Lookup is by exact name among the container's scope variables. A list of entity X yields
        // an object of X; a missing or non-list variable yields Unknown.
        var foundVariable = Container.ScopeVariables.Find(v => v.Name == ListVariableName);
        if (foundVariable == null || !foundVariable.DataType.IsList)
          return DataType.Unknown;
        return DataType.Object(foundVariable.DataType.EntityId);
      }
    }

    internal override IEnumerable<Pointer<string>> Variables
    {
      // The iterated list name comes first as a writable pointer, followed by the breakpoint's
      // variables for the same container, so code that walks variable references sees both.
      get { return ObjectUtil.Singleton(PointerUtil.New(() => ListVariableName, v => { ListVariableName = v; })).Concat(Breakpoint.GetVariables(Container)); }
    }

    internal override void Check(IProblems problems)
    {
      // An empty list name gives the "Iterate over" required error; otherwise the named variable
      // must have a list type.
      if (string.IsNullOrEmpty(ListVariableName))
      {
        problems.AddError(ProblemDescriptions.CE0099__LOOP_PROPERTY_REQUIRED("Iterate over")).At(Container);
      }
      else
      {
        var foundVariable = Container.FindScopeVariable(ListVariableName);
        if (!foundVariable.DataType.IsList)
        {
          problems.AddError(ProblemDescriptions.CE0100__OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LIST(foundVariable.Name, foundVariable.DataType.ToString())).At(Container);
        }
      }

      // Checked independently of the list name, so both errors can be reported in one pass.
      if (string.IsNullOrEmpty(VariableName))
        problems.AddError(ProblemDescriptions.CE0101__VARIABLE_NAME_PROPERTY_REQUIRED__LOOPEDACTIVITY).At(Container);
    }

    internal override void Draw(Graphics g, Rectangle rect, HighlightInfo highlightInfo)
    {
      Color outLineColor = Color.FromArgb(251, 205, 148);
      Color fillColor = Color.FromArgb(254, 251, 217);

      // Reuses the microflow parameter's outline shape for the badge and disposes the path right
      // after it is drawn.
      using (var path = MicroflowParameter.StaticGetPath(rect))
        GraphicsUtil.DrawAndFillPath(g, path, outLineColor, fillColor, 1, false);

      // The name is highlighted only when the highlight info selects this variable name within the
      // owning loop.
      VariableSourceUtil.DrawVariableNameAndType(g, rect, VariableName, VariableDataType, highlightInfo.ShouldHighlightVariable(Container, VariableName));
      g.DrawImage(Icons.LoopGrey_Unscaled, new Point(rect.X + 4, rect.Y + 8));
    }

    public IterableList(LoopedActivity container)
      : base(container)
    {
      _listVariableName = new UndoAware<string>(this, DEFAULT_LIST_VARIABLE_NAME);
      _variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME);
    }

    [ModelProperty("ListVariableName", RetentionType.Auto, SdkName = "listVariableName")]
    public string ListVariableName
    {
      get { return _listVariableName.Value; }
      set { _listVariableName.Value = value; }
    }

    [ModelProperty("VariableName", RetentionType.Auto, SdkName = "variableName")]
    public string VariableName
    {
      get { return _variableName.Value; }
      set { _variableName.Value = value; }
    }
  }

  /// <summary>
  /// Builds the loop editor's two inputs: a picker for the list to iterate and an output field for
  /// the loop object's name.
  /// </summary>
  internal class ListLoopFormPart
  {
    private readonly VariableSourceFormPart iteratorVariableSourceFormPart;
    private readonly Actions.InputVariableFormPart listVariableFormPart;

    internal ListLoopFormPart(LoopedActivity activity, IterableList iterableList)
    {
      // Only list-typed scope variables are offered as choices, while the full scope is passed
      // separately to the input part.
      var listVariables = activity.ScopeVariables.Where(v => v.DataType.IsList);
      var loopedVariable = PointerUtil.New(() => iterableList.ListVariableName, v => { iterableList.ListVariableName = v; });
      listVariableFormPart = new Actions.InputVariableFormPart(activity.ScopeVariables, listVariables, loopedVariable);
      // The output part is always enabled. Its type is a callback, so it follows whatever list is
      // currently chosen, and it suggests "Iterator" as the name.
      iteratorVariableSourceFormPart = new VariableSourceFormPart(PointerUtil.New(() => iterableList.VariableName, v => { iterableList.VariableName = v; }), () => true, () => iterableList.VariableDataType, activity.GetMicroflow(), () => IterableList.SUGGESTED_NAME, false, "Loop object name");
    }

    public void CollectControls(IGroup mainGrp, IGroup inputGrp)
    {
      listVariableFormPart.CollectControls(inputGrp, "Iterate over");
      // The list picker goes into the caller's input group, and the loop object name goes into a
      // new "Output" group box.
      iteratorVariableSourceFormPart.CollectControls(mainGrp.AddGroupBox("Output"));
    }

    /// <summary>
    /// Only the iterator name part takes part in commit validation; its answer decides whether the
    /// commit goes ahead.
    /// </summary>
    public bool BeforeCommit()
    {
      return iteratorVariableSourceFormPart.BeforeCommit();
    }
  }
}
