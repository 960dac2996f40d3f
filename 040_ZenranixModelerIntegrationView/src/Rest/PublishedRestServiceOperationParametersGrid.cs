/*
 * Sets up and drives a grid that edits the parameters of a REST operation or other parameter
 * container. Init fills the grid config with columns and toolbar buttons, and keeps the config so
 * Rebuild can refresh the grid later, so Init must run before Rebuild. Add, delete and move each
 * change the container's parameter list inside an UndoManager step. Adding and editing both go
 * through a parameter editor dialog, limited by ParameterTypes and by the IsDataTypeAllowed
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View.Rest
{
  internal class PublishedRestServiceOperationParametersGrid
  {
    /// <summary>
    /// Callers fill this list, and only these kinds of parameter are offered in the editor dialog.
    /// </summary>
    public IList<RestOperationParameterType> ParameterTypes { get; } = new List<RestOperationParameterType>();

    private IEtoGridConfig<RestOperationParameter> currentConfig;

    private readonly IRestParameterContainer operation;

    /// <summary>
    /// By default every data type kind is allowed. New parameters also get this filter when Add
    /// creates them.
    /// </summary>
    public Func<DataTypeKind, bool> IsDataTypeAllowed { get; set; } = x => true;

    public PublishedRestServiceOperationParametersGrid(IRestParameterContainer operation)
    {
      this.operation = operation;
    }

    public string HelpPage { get; set; }

    /// <summary>
    /// The list is rebuilt on every read, so it always follows the current IsDataTypeAllowed
    /// filter.
    /// </summary>
    private List<DataTypeKind> AllowedKinds => new List<DataTypeKind>
                                               {
                                                 DataTypeKind.String,
                                                 DataTypeKind.Integer,
                                                 DataTypeKind.Boolean,
                                                 DataTypeKind.DateTime,
                                                 DataTypeKind.Decimal,
                                                 DataTypeKind.Enumeration,
                                                 DataTypeKind.Object
                                               }.Where(IsDataTypeAllowed).ToList();

    public void Init(IEtoGridConfig<RestOperationParameter> config)
    {
      currentConfig = config;

      config.FullRowSelect = true;
      config.RowHeadersVisible = false;

      // A parameter whose Check() fails shows a warning icon, and the tooltip shows the check's
      // error message.
      config.AddIconColumn(d => d.Check().Failed ? Theming.EtoIcons.Warning : null, null)
        .ToolTip(d => d.Check().ErrorMessage);
      config.AddTextColumn("Parameter type", 200, d => d.ParameterType.ToString());
      config.AddTextColumn("Name", 200, d => d.Name);
      // For a body parameter the data type is followed by a mapping suffix, for example "Object
      // (No mapping!)".
      config.AddTextColumn("Data type", 200, d => d.DataType + GetImportMappingName(d));

      config.AddTextColumn("Microflow parameter", 200, d => d.MicroflowParameterName);

      config.AddToolAddButton(Add);
      config.AddToolEditButton(m => Edit(m));
      config.AddToolDeleteButton(Delete).Enabled(IsOneItemSelected);
      config.AddToolMoveUpButton(MoveUp);
      config.AddToolMoveDownButton(MoveDown);
    }

    /// <summary>
    /// Non-body parameters get an empty suffix. A body parameter shows the import mapping's name
    /// when the operation has one. With no mapping, it shows "File document" if its data type can
    /// be used as the system file document type, and "No mapping!" otherwise.
    /// </summary>
    private string GetImportMappingName(RestOperationParameter parameter)
    {
      if (parameter.ParameterType != RestOperationParameterType.Body)
        return string.Empty;

      string text = "No mapping!";

      if (parameter.Operation.ImportMappingId == null)
      {
        if (parameter.DataType.CanBeUsedAs(parameter, SystemModuleDataTypes.FileDocumentType))
          text = "File document";
      }
      if (parameter.Operation.ImportMappingId != null)
        text = parameter.Operation.ImportMappingId.Name;

      return " (" + text + ")";
    }

    /// <summary>
    /// The toolbar delete button is enabled only when exactly one row is selected.
    /// </summary>
    private static Result IsOneItemSelected(IList<RestOperationParameter> selection)
    {
      return Result.Conditional(selection.Count == 1, "No parameter selected");
    }

    private RestOperationParameter Add()
    {
      RestOperationParameter parameter = null;
      // The new parameter is created and edited inside the undo step. It is added only if Edit
      // returns true; otherwise the method returns null and the list is left unchanged.
      UndoManager.Do(operation, "add operation", () =>
                                                 {
                                                   parameter = new RestOperationParameter(operation) {IsDataTypeKindAllowed = IsDataTypeAllowed};

                                                   if (Edit(parameter))
                                                     operation.Parameters.Add(parameter);
                                                   else
                                                     parameter = null;
                                                 });

      return parameter;
    }

    public bool Edit(RestOperationParameter parameter)
    {
      // The editor gets the current allowed data type kinds, the allowed parameter types and the
      // help page. The dialog runs in a transaction, and its bool result decides in Add whether
      // the new parameter is kept.
      var spec = new RestOperationParameterEditor(parameter, AllowedKinds, HelpPage);
      spec.AllowedParameterTypes.AddRange(ParameterTypes);
      return FormSpecUtil.ShowDialogInTransaction(spec, parameter, "edit parameter");
    }

    private void Delete(RestOperationParameter parameter)
    {
      // The parameter is removed through the container's RemoveParameter, and only after the user
      // confirms.
      if (Dialogs.AskConfirmation($"Are you sure you want to delete parameter '{parameter.Name}'?"))
        UndoManager.Do(operation, "delete parameter", () => operation.RemoveParameter(parameter));
    }

    private void MoveUp(RestOperationParameter obj)
    {
      UndoManager.Do(operation, "move parameter up", () => operation.Parameters.MoveUp(obj));
    }

    private void MoveDown(RestOperationParameter obj)
    {
      UndoManager.Do(operation, "move parameter down", () => operation.Parameters.MoveDown(obj));
    }

    /// <summary>
    /// Fails if Init has not stored a config yet.
    /// </summary>
    public void Rebuild()
    {
      currentConfig.GetUnderlyingGrid().Refresh();
    }
  }
}
