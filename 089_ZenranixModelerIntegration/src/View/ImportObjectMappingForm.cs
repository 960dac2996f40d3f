/*
 * Dialog for mapping an imported XML object element onto an entity. The user sets the association
 * to the parent, how an object is found and what happens if none is found, an optional custom
 * handler microflow, and, for each value element, the target attribute, converter and key flag.
 * Most controls write straight to the element. The custom handler call is the exception: it is a
 * working copy, new if the element had none. SelectHandlerMicroflow edits it, and OnOKPressed
 * attaches it only when the find method is Custom and clears it otherwise.
 */
namespace Zenranix.Modeler.Integration.View
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml;
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.DomainModels;
  using Zenranix.Modeler.Microflows;
  using Zenranix.Modeler.Projects;
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.Utility.Collections;
  using Zenranix.Modeler.Utility.Forms;
  using Zenranix.Modeler.Utility.Grids;
  using Zenranix.Modeler.Utility.UIFramework.Controls;
  using Zenranix.Modeler.Utility.UIFramework.Forms;

  internal class ImportObjectMappingForm : DefaultFormSpec
  {
    private readonly ImportMappingObjectElement element;
    private readonly IEntity entity;
    /// <summary>
    /// Working handler call. It is given back to the element only in OnOKPressed.
    /// </summary>
    private readonly ImportMicroflowCall customHandlerCall;

    public ImportObjectMappingForm(ImportMappingObjectElement element)
    {
      this.element = element;
      this.entity = element.Entity;
      this.customHandlerCall = element.CustomHandlerCall ?? new ImportMicroflowCall(element);
    }

    public override int Width
    {
      get
      {
        return 800;
      }
    }

    public override string Title
    {
      get
      {
        return string.Format("Map Object Element '{0}' to Entity '{1}'", element.Name, this.entity.Name);
      }
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
      var entityGroup = grp.AddGroupBox("Object Mapping");
      entityGroup.AddTextBox("Entity").Get(() => this.element.EntityId.ToString());
      // Null is offered first and shown as "-", so the element can have no parent association.
      var parentAssociations = new[] { (IAssociation)null }.Concat(this.element.GetAllowedAssociations());
      entityGroup.AddComboBox("Association to parent", parentAssociations, a => a == null ? "-" : a.Identifier.ToString())
                 .Get(() => this.element.Association)
                 .Set(v => this.element.Association = v);

      var createObjectGroup = grp.AddGroupBox("To obtain an object");
      var createObjectTable = createObjectGroup.AddTable();

      var createObjectColumn = createObjectTable.AddColumn(500);
      createObjectColumn.AddRadioButtonsEnum<ImportObjectHandlingEnum>("Find method")
                        .Get(() => this.element.ImportObjectHandling)
                        .Set(v => this.element.ImportObjectHandling = v);

      createObjectColumn.AddRadioButtonsEnum<ImportObjectHandlingBackupEnum>("If no object was found")
                        .Get(() => this.element.ImportObjectHandlingBackup)
                        .Set(v => this.element.ImportObjectHandlingBackup = v)
                        .Editable(this.element.ImportObjectHandling != ImportObjectHandlingEnum.Create);
      var microflowColumn = createObjectTable.AddColumn(100);
      microflowColumn.AddTextBoxAndButton("Get object microflow", "Select...", this.SelectHandlerMicroflow)
                     .ShowLabel(false)
                     .Get(() => string.Concat(this.customHandlerCall.MicroflowId));

      var valuesGroup = grp.AddGroupBox("Value element to attribute mapping");
      valuesGroup.AddGrid("Grid", () => this.element.GetChildren<ImportMappingValueElement>(), config => this.InitGrid(config, uiForm), 260);
    }

    private void InitGrid(GridConfig<ImportMappingValueElement> obj, IUIFrameworkForm uiForm)
    {
      obj.AddTextColumn("Value element", 100, child => child.Name + " (" + child.XmlType + ")")
         .ToolTip(child => child.DisplayPath);

      // Only attributes whose CanWrite check succeeds can be targets.
      var attrs = entity.GetAttributes(true, true, false).Where(a => a.CanWrite().Successful).ToList();

      // The "-" entry maps to null and clears the row's attribute.
      var listOfAttributes = new KeyValueList<IAttr> { new KeyValuePair<string, IAttr>("-", null) };
      foreach (var attr in attrs)
      {
        listOfAttributes.Add(new KeyValuePair<string, IAttr>(attr.NameAndType, attr));
      }

      obj.AddDropDownColumn("Attribute", 100, listOfAttributes, v => v.Attribute)
        .Set((v, a) => v.Attribute = a);

      obj.AddTextColumn("Convert using", 100, v => string.Concat(v.ConverterId));

      obj.AddButtonColumn("", 60, v => "Select...", (e) => this.SelectElement(e, uiForm))
        .FixedWidth(true);
      obj.AddCheckBoxColumn("Key", 40, v => v.IsKey)
        .Set((v, isKey) => v.IsKey = isKey)
        .FixedWidth(true);
    }

    private void SelectElement(ImportMappingValueElement valueElement, IUIFrameworkForm uiForm)
    {
      var attribute = valueElement.Attribute;
      var microflow = valueElement.Converter;

      // The value element's name and XML type form the converter's single parameter. The mapped
      // attribute's data type is passed as the target type, or Void when no attribute is mapped.
      var nameAndTypes = ListUtil.New(new NameAndType(valueElement.Name, valueElement.XmlType));
      var dataType = attribute != null ? DataType.FromAttribute(attribute) : DataType.Void;

      var selectedMicroflow = CommonSelectors.SelectMicroflow(this.element, microflow, nameAndTypes, dataType, ModuleCategory.General);

      if (selectedMicroflow.HasValue)
      {
        // A returned null clears the converter. The rebuild makes the "Convert using" column show
        // the change.
        valueElement.Converter = selectedMicroflow.Value;
        uiForm.RebuildContents();
      }
    }

    private void SelectHandlerMicroflow()
    {
      var args = new List<ImportArgumentItem>();

      // The mapping's parameter, if it has one, is offered as the first argument.
      var document = (ImportMapping)element.GetDocument();
      if (document.ParameterId != null)
      {
        args.Add(new ImportArgumentItem(0, new ElementPath(new XmlQualifiedName("(parameter)"), new XmlQualifiedName("")), DataType.Object(document.ParameterId, document)));
      }

      // The parent object is offered only when the container is an object element with a resolved
      // entity.
      var parent = element.Container as ImportMappingObjectElement;
      if (parent != null)
      {
        var entity = parent.Entity;
        if (entity != null)
        {
          args.Add(new ImportArgumentItem(0, new ElementPath(new XmlQualifiedName("(parent)"), new XmlQualifiedName("")), DataType.Object(entity)));
        }
      }

      var children = element.GetChildren<ImportMappingValueElement>().ToList();
      // Each value element counts by its position i + 1 among all value children, even if it is
      // skipped. For children A (string), B (object) and C (string), only A and C are added,
      // numbered 1 and 3.
      for (var i = 0; i < children.Count; i++)
      {
        var valueElement = children[i];
        var argType = valueElement.XmlType;
        var converter = valueElement.Converter;
        if (converter != null)
        {
          // A converter's return type replaces the XML type, so a converted element is included
          // only if the converter yields a primitive.
          argType = converter.ReturnType;
        }

        if (argType.IsPrimitive)
        {
          args.Add(new ImportArgumentItem(i + 1, valueElement.Path, argType));
        }
      }

      // The dialog changes customHandlerCall in place, and the change takes effect in OnOKPressed.
      using (var view = new ImportMicroFlowCallForm(this.customHandlerCall, args))
      {
        view.ShowDialog();
      }
    }

    public override bool OnOKPressed()
    {
      if (!base.OnOKPressed())
      {
        return false;
      }

      // Custom handling with no microflow blocks OK and shows an error.
      if (this.element.ImportObjectHandling == ImportObjectHandlingEnum.Custom && this.customHandlerCall.MicroflowId == null)
      {
        Dialogs.Error("Please select a custom object handler.");
        return false;
      }

      // For any other find method the handler is removed, so the element keeps no leftover call.
      this.element.CustomHandlerCall = this.element.ImportObjectHandling == ImportObjectHandlingEnum.Custom ? this.customHandlerCall : null;
      return true;
    }
  }
}
