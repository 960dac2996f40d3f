/*
 * Models the Export XML microflow activity, which combines an export mapping, an optional
 * parameter variable and an output method. Its settings sit in UndoAware fields. The mapping is
 * set by choosing it from the context menu, which records an undo step, or by dropping an
 * ExportMapping on the activity. Check validates the mapping and whether a parameter is needed.
 * Caption, defined variable and part of variable renaming come from the OutputMethod object.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
  [UIName("Export XML")]
  [ModelClass("Microflows", "ExportXmlAction")]
  public class ExportXmlAction : MicroflowAction, IContextMenu, IUseVariable, IMaybeVariableSource, IHasUsages
  {
    /// <summary>
    /// Defaults: no mapping, an empty parameter name, a FileDocumentExport output method, and
    /// validation off.
    /// </summary>
    public ExportXmlAction(ActionActivity container)
      : base(container)
    {
      _exportMappingId = new UndoAware<ExportMappingIdentifier>(this, null);
      _parameterVariableName = new UndoAware<string>(this, "");
      _outputMethod = new UndoAware<OutputMethod>(this, new FileDocumentExport(this));
      _isValidationRequired = new UndoAware<bool>(this, false);
    }

    private readonly UndoAware<ExportMappingIdentifier> _exportMappingId;
    private readonly UndoAware<string> _parameterVariableName;
    private readonly UndoAware<OutputMethod> _outputMethod;
    private readonly UndoAware<bool> _isValidationRequired;

    [ModelProperty("ExportMapping", RetentionType.SessionOnly)]
    public ExportMappingIdentifier ExportMappingId
    {
      get { return _exportMappingId.Value; }
      set { _exportMappingId.Value = value; }
    }

    /// <summary>
    /// Private typed view of ExportMappingId: reading resolves the identifier, assigning null
    /// clears it, and any other mapping stores its Identifier.
    /// </summary>
    private ExportMapping ExportMapping
    {
      get { return ExportMappingId.Resolve<ExportMapping>(this); }
      set { ExportMappingId = (value == null) ? null : value.Identifier; }
    }

    [ModelProperty("ParameterVariableName", RetentionType.SessionOnly)]
    public string ParameterVariableName
    {
      get { return _parameterVariableName.Value; }
      set { _parameterVariableName.Value = value; }
    }

    [ModelProperty("OutputMethod", RetentionType.SessionOnly)]
    public OutputMethod OutputMethod
    {
      get { return _outputMethod.Value; }
      set { _outputMethod.Value = value; }
    }

    [ModelProperty("IsValidationRequired", RetentionType.SessionOnly)]
    public bool IsValidationRequired
    {
      get { return _isValidationRequired.Value; }
      set { _isValidationRequired.Value = value; }
    }

    [ModelProperty("OutputDocumentVariableName", RetentionType.ModelOnly)]
    public string OldOutputVariableName { get; set; }

    #region IContextMenu Members

    /// <summary>
    /// Builds two entries: one opens the mapping selector, and one goes to the current mapping,
    /// whose label shows the mapping id and which is disabled when the mapping cannot be resolved.
    /// </summary>
    public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
    {
      List<ToolStripItem> items = new List<ToolStripItem>();
      ToolStripMenuItem selectMappingItem = new ToolStripMenuItem("Select domain-to-XML mapping...", ImageRegistry.Get(typeof(ExportMapping)), 
        (s, e) => SelectExportMapping());
      items.Add(selectMappingItem);

      string label = "Go to domain-to-XML mapping";
      if (ExportMappingId != null)
        label += string.Format(" ({0})", ExportMappingId);

      // The lambda resolves ExportMapping again when clicked.
      ToolStripMenuItem mappingItem = new ToolStripMenuItem(label, null, (s, e) => ExportMapping.Edit());
      mappingItem.Enabled = (ExportMapping != null);
      items.Add(mappingItem);

      return items;
    }

    private void SelectExportMapping()
    {
      // Only an Option with a value changes the mapping, as an undoable "mapping" step; an empty
      // Option leaves the current mapping in place.
      Option<ExportMapping> selectResult = CommonSelectors.SelectDocument<ExportMapping>(this, ExportMapping);
      if (selectResult.HasValue)
        UndoManager.PropDo(this, "mapping", () => ExportMapping = selectResult.Value);
    }

    #endregion

    public override void Edit()
    {
      ViewParameters pars = new ViewParameters();
      pars.AddParameter("ExportXmlAction", this);
      ViewFactory.CreateView(ViewType.ExportXmlActionForm, pars);
    }

    void IHasUsages.CollectUsages(Zenranix.Modeler.Common.UsagesInfo usages)
    {
      usages.AddUsage(this, ExportMappingId);
    }

    /// <summary>
    /// Three parameter errors are possible: the mapping takes a parameter but none is named, the
    /// named variable has a type that cannot be used as the parameter type, or a name is given for
    /// a mapping without a parameter.
    /// </summary>
    public override void Check(IProblems problems)
    {
      if (ExportMapping == null)
      {
        problems.AddError("No domain-to-XML mapping specified.").At(this);
      }
      else
      {
        if (ExportMapping.HasParameter)
        {
          if (ParameterVariableName == "")
          {
            problems.AddError("No domain-to-XML mapping parameter specified.").At(this);
          }
          else
          {
            // A name that matches no variable in scope gives no error here; only a found variable
            // with a wrong type does.
            Variable param = ScopeVariables.Find(v => (v.Name == ParameterVariableName));
            if (param != null && !param.DataType.CanBeUsedAs(this, ExportMapping.ParameterDataType))
              problems.AddError("Parameter of domain-to-XML mapping should be of type {0}, but is of type {1}.", ExportMapping.ParameterDataType, param.DataType).At(this);
          }
        }
        else if (ParameterVariableName != "")
        {
          problems.AddError("Domain-to-XML mapping parameter specified even though it has no parameter.").At(this);
        }
      }

      // The output method is checked whatever the mapping result was.
      if (OutputMethod != null)
        OutputMethod.Check(problems);
    }

    public void RenameVariable(string oldName, string newName)
    {
      // Renames the parameter only on an exact name match, then passes the rename to the output
      // method as well.
      if (ParameterVariableName == oldName)
        ParameterVariableName = newName;

      OutputMethod.RenameVariable(oldName, newName);
    }

    public IList<string> GetUsedVariables()
    {
      // Starts from the output method's variables and adds the parameter name when set; output
      // variables ["File"] with parameter "Order" give ["File", "Order"].
      var list = new List<string>(OutputMethod.GetUsedVariables());
      if ( ParameterVariableName != "" )
        list.Add(ParameterVariableName);
      return list;
    }

    public override string GetCaption()
    {
      return OutputMethod.GetCaption();
    }

    public override string GetHelpPageName()
    {
      return "Export+XML";
    }

    public override Result Accepts(object obj)
    {
      // Only ExportMapping objects are accepted; Drop casts its argument to ExportMapping, so it
      // expects only objects that Accepts approved.
      if (obj is ExportMapping)
        return Result.Success();
      return Result.Failure("Only domain-to-XML mappings can be dropped on an export XML activity.");
    }

    public override void Drop(object obj, System.Drawing.Point location)
    {
      ExportMappingId = ((ExportMapping)obj).Identifier;
    }

    #region IMaybeVariableSource Members

    public VariableDefinition Variable
    {
      // Whatever variable the output method defines, if any, is what this action defines.
      get { return OutputMethod.Variable; }
    }

    #endregion
  }
}
