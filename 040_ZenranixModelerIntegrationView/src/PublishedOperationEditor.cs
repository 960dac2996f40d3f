/*
 * Edits a published operation on three tabs, binding its name, microflow, documentation,
 * parameters and return type to controls. Constructing the editor updates the operation's data
 * types and logs any changes, and showing the form refreshes exposed names and tells the user when
 * the contract changed. Choosing a microflow can rename the operation and seed a newly created
 * microflow from it. Member selection for object or list types runs a DataMemberForm inside an
 * undo transaction. Pressing OK runs ValidateForm, which stops at the first invalid value and
 * reports it in a dialog.
 */
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
  public class PublishedOperationEditor : DefaultFormSpec
  {
    private readonly PublishedOperation operation;

    public PublishedOperationEditor(PublishedOperation operation)
    {
      this.operation = operation;
      // UpdateDataTypes returns the changes it made; when there are any, they are logged together
      // as one newline-separated message.
      var info = operation.UpdateDataTypes();
      if (info.Any())
      {
        var message = string.Join(System.Environment.NewLine, info);
        Log.Info("Operation parameters and/or return types have been updated.", message);
      }
    }

    /// <summary>
    /// Read from the service's container, so both the title and the Parameters tab text use the
    /// container's name for an operation.
    /// </summary>
    private string OperationTypeName => operation.VersionedService.Container.OperationTypeName;

    public override string Title => OperationTypeName + " " + operation.Name;

    public override void OnShown(IUIFrameworkForm form)
    {
      // Exposed names are refreshed each time the form is shown, and the user is told only when
      // RefreshExposedNames reports a change.
      if (operation.RefreshExposedNames())
        Dialogs.Info("The contract has been updated because the domain model was changed.");
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
      TabControlSpec tabControl = grp.AddTabControl();

      TabPageSpec generalTabSpec = tabControl.AddTabPage("General");
      TableSpec generalTableSpec = generalTabSpec.AddTable();

      // The General tab has two columns, 500 and 200 wide, and only the first one receives
      // controls here.
      ColumnSpec column1 = generalTableSpec.AddColumn(500, true);
      ColumnSpec column2 = generalTableSpec.AddColumn(200, false);

      column1.AddTextBox("Name", null, true).Get(() => operation.Name).Set((v) => operation.Name = v);

      column1.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(operation, "Microflow", SelectMicroflow)
        .Get(() => operation.MicroflowId).Set((v) => operation.MicroflowId = v);

      generalTabSpec.AddMultilineTextBox("Documentation", 5).Get(() => operation.Documentation).Set((v) => operation.Documentation = v);

      TabPageSpec parametersTabSpec = tabControl.AddTabPage("Parameters");

      parametersTabSpec.AddLabel($"This is a list of parameters extracted from the microflow. You can set their names visible to the consumer in the {OperationTypeName} as well as object member properties.");
      parametersTabSpec.AddGrid<IPublishedParameter>("Parameters", () => operation.Parameters, InitGrid, 200).Resizable(true);

      TabPageSpec returnTypeTab = tabControl.AddTabPage("Return Type");
      returnTypeTab.AddLabel("This is the return type extracted from the microflow.");
      returnTypeTab.AddTextBox("Name", null, true).Get(() => operation.EntityExposedName).Set((v) => operation.EntityExposedName = v);
      returnTypeTab.AddTextBox("Type", null, true).Get(() => operation.ReturnType.ToString());

      TableSpec typeTableSpec = returnTypeTab.AddTable();

      typeTableSpec.AddColumn(132, true);

      // Both flags are computed once, while the controls are built. Optional is editable for any
      // non-void return type, and Nillable only for non-void types that are not boolean.
      bool enabled = !operation.ReturnType.IsVoid;
      typeTableSpec.AddColumn(100, true).AddCheckBox("Optional").Get(() => operation.ReturnTypeIsOptional)
        .Set((v) => operation.ReturnTypeIsOptional = v).Editable(enabled);
      var canBeNillable = !operation.ReturnType.IsVoid && !operation.ReturnType.IsBoolean;
      typeTableSpec.AddColumn(100, false).AddCheckBox("Nillable").Get(() => operation.ReturnTypeIsNillable)
        .Set((v) => operation.ReturnTypeIsNillable = v).Editable(canBeNillable);

      // Only object and list return types have members to expose, so only they get the Select...
      // button that opens EditReturnType.
      if (operation.ReturnType.IsObjectOrList)
      {
        var tableSpec = returnTypeTab.AddTable();
        var labelColumn = tableSpec.AddColumn(132, true);
        var buttonIndentationColumn = tableSpec.AddColumn(60, true);
        labelColumn.AddLabel("Exposed attributes and associations");
        buttonIndentationColumn.AddButton("Select...", EditReturnType, 20).Width(60);
      }
    }

    private SelectorResult<IMicroflow> SelectMicroflow(IMicroflow currentMicroflow)
    {
      // InitNewMicroflow is handed to the selector so that a microflow created there starts out
      // matching this operation.
      var result = CommonSelectors.SelectMicroflow(operation.GetProject(), currentMicroflow, false, null, InitNewMicroflow);
      if (result.HasValue)
      {
        // The rename happens only on the first microflow choice; choosing a different microflow
        // later keeps whatever name the operation already has.
        if (operation.Microflow == null)
        {
          //Set operation name to the selected microflow's name + index if necessary
          string operationName = result.Value.Name;
          operation.Name = StringUtil.GetUniqueNameIgnoreCase(operationName, operation.VersionedService.OperationNames);
        }
        operation.Microflow = result.Value;
      }

      return result;

    }

    /// <summary>
    /// Copies the operation's documentation and return type onto the new microflow. It adds one
    /// parameter object per published parameter, with the same name and type. The parameters are
    /// laid out in a row at y 100 and x 100, 200, 300 and so on, and the method always returns
    /// true.
    /// </summary>
    private bool InitNewMicroflow(Microflow microflow)
    {
      microflow.Documentation = operation.Documentation;
      microflow.ReturnType = operation.ReturnType;
      var i = 0;
      foreach (IPublishedParameter pi in operation.Parameters)
      {
        i++;
        var microflowParameter = new MicroflowParameter(microflow.ObjectCollection, new Location(i * 100, 100), pi.Parameter.Name, pi.Parameter.Type);
        microflow.ObjectCollection.AddMicroflowObject(microflowParameter);
      }
      return true;
    }

    private void InitGrid(IEtoGridConfig<IPublishedParameter> config)
    {
      config.FullRowSelect = false;
      // Read-only cells always get the gray background, as in the older copies of this editor.
      config.ReadOnlyCellMarkMode = Controls.Grids.ReadOnlyCellMarkMode.Always;
      config.AddTextColumn("Microflow parameter", 40, pi => pi.ParameterId.Name).Sort(true);
      config.AddTextColumn("Type", 30, pi => pi.Type.ToString(false));
      config.AddCheckBoxColumn("Optional", 50, pi => pi.IsOptional).Set((pi, v) => pi.IsOptional = v).FixedWidth(true);
      // Boolean parameters cannot be made nillable, which is the same rule the Return Type tab
      // applies to the return value.
      config.AddCheckBoxColumn("Nillable", 50, pi => pi.IsNillable).Set((pi, v) => pi.IsNillable = v).FixedWidth(true)
        .Editable(pi => !pi.Type.IsBoolean);

      config.AddTextColumn("Exposed entity name", 45, pi => pi.EntityExposedName).Set((pi, v) => pi.EntityExposedName = v);
      config.AddTextColumn("Exposed item name", 40, pi => pi.EntityExposedItemName).Set((pi, v) => pi.EntityExposedItemName = v);

      // The button is enabled only for object or list types, and EditParameterMembers checks this
      // again itself.
      config.AddButtonColumn("Exposed attributes and associations", 40, (pi) => "Select...", EditParameterMembers)
        .Editable((pi) => pi.Type.IsObjectOrList);
    }

    /// <summary>
    /// Primitive types and entities that do not resolve are rejected with a dialog before the
    /// member form opens, so DataMemberForm is only built for a resolvable entity.
    /// </summary>
    private void EditParameterMembers(IPublishedParameter parameter)
    {
      if (!parameter.Type.IsObjectOrList)
      {
        Dialogs.Info("You cannot select members for primitive parameters.");
        return;
      }
      if (IdentifierUtil.Resolve(parameter.Type.EntityId, operation) == null)
      {
        Dialogs.Error($"Unknown entity '{parameter.Type.EntityId}'.");
        return;
      }
      // The member form runs inside an undo transaction. RefreshDataMember is applied only on OK,
      // and the lambda returns whether OK was pressed.
      UndoManager.TransactionDo(operation, "edit members", () =>
      {
        using (var form = new DataMemberForm(parameter.GetDataEntityNode()))
        {
          var result = form.ShowDialog();
          if (result == DialogResult.OK)
            form.RefreshDataMember();
          return result == DialogResult.OK;
        }
      });
    }

    /// <summary>
    /// Follows the same flow as EditParameterMembers but for the return type, except that
    /// non-object types and unknown entities are ignored without any message.
    /// </summary>
    private void EditReturnType()
    {
      var type = operation.ReturnType;

      if (!type.IsObjectOrList)
        return;
      if (IdentifierUtil.Resolve(type.EntityId, operation) == null)
        return;

      UndoManager.TransactionDo(operation, "edit members", () =>
      {
        using (var form = new DataMemberForm(operation.GetDataEntityNode()))
        {
          var result = form.ShowDialog();
          if (result == DialogResult.OK)
            form.RefreshDataMember();
          return result == DialogResult.OK;
        }
      });
    }

    public override bool OnOKPressed()
    {
      return ValidateForm();
    }

    /// <summary>
    /// The checks run in a fixed order, and the first failure shows its message and returns false,
    /// so later problems are reported only after earlier ones are corrected.
    /// </summary>
    private bool ValidateForm()
    {
      if (operation.Microflow == null)
      {
        Dialogs.Info("Please select a valid microflow.");
        return false;
      }

      // The name is trimmed for this check only; the stored operation name is not changed here.
      Result result = WsdlUtil.CheckExposedName("the operation", operation.Name.Trim(), "exposed name");

      if (!result.Successful)
      {
        Dialogs.Info(result.ErrorMessage);
        return false;
      }

      foreach (IPublishedParameter pi in operation.Parameters)
      {
        result = WsdlUtil.CheckExposedName("parameter '" + pi.ParameterId.Name + "'", pi.EntityExposedName, "exposed name");
        if (!result.Successful)
        {
          Dialogs.Info(result.ErrorMessage);
          return false;
        }

        // Only list parameters expose an item name, so the item name is checked only for them.
        if (pi.Type.IsList)
        {
          result = WsdlUtil.CheckExposedName("object of parameter '" + pi.ParameterId.Name + "'", pi.EntityExposedItemName, "exposed name");
          if (!result.Successful)
          {
            Dialogs.Info(result.ErrorMessage);
            return false;
          }
        }
      }

      result = WsdlUtil.CheckExposedName("return value", operation.EntityExposedName, "exposed name");
      if (!result.Successful)
      {
        Dialogs.Info(result.ErrorMessage);
        return false;
      }

      // Optional leaves an empty value out of the response and Nillable sends an explicit nil, so
      // a return type that has both set is refused.
      if (operation.ReturnTypeIsNillable && operation.ReturnTypeIsOptional)
      {
        Dialogs.Warning("It is not possible to make a return type both optional and nillable. " +
          System.Environment.NewLine + "Empty return values must be either left out of the response completely "
          + "(Optional), or sent as an explicit nil (Nillable)."
        );

        return false;
      }

      return true;
    }

    public override int Width => 800;

    public override string HelpPageName => "operations";
  }
}
