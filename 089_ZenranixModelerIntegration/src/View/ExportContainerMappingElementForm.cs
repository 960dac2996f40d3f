/*
 * Edit form for an export mapping container element that chooses how its objects are obtained: by
 * retrieving associated objects or by calling a microflow. For object elements it also maps each
 * value element to an entity attribute and a converter microflow. The constructor takes working
 * copies of the association and the microflow call, creating a new call if the source has none.
 * The source radio buttons, association combo box and microflow dialog change only these copies.
 * BeforeCommit writes back just the chosen kind of source and clears the other. Attribute,
 * converter and not-found edits go straight to the elements.
 */
namespace Zenranix.Modeler.Integration.View
{
  using System.Collections.Generic;
  using System.Linq;
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.DomainModels;
  using Zenranix.Modeler.Microflows;
  using Zenranix.Modeler.Projects;
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.Utility.Forms;
  using Zenranix.Modeler.Utility.Grids;

  internal class ExportContainerMappingElementForm : OldDocumentObjectForm<IExportMappingElementContainerElement>
  {
    /// <summary>
    /// Working call, either the source's existing one or a fresh one. SelectMicroflow's dialog
    /// edits it in place, and it is attached to the source only by BeforeCommit when the microflow
    /// option is chosen.
    /// </summary>
    private readonly ExportMicroflowCall obtainObjectsMicroflowCall;
    private IAssociation association;
    private readonly IEntity entity;
    private bool usingAssociationSource;
    private readonly IList<ExportMappingValueElement> valueMappingElements;

    public ExportContainerMappingElementForm(IExportMappingElementContainerElement obj)
      : base(obj)
    {
      this.obtainObjectsMicroflowCall = this.Element.ExportEntitySource.ObtainObjectsMicroflowCall ?? new ExportMicroflowCall(this.Element.ExportEntitySource);
      this.entity = this.Element.ExportEntitySource.EntityId.Resolve(obj);
      this.association = this.Element.ExportEntitySource.Association;
      // The association option starts selected whenever the call names no microflow, which
      // includes the fresh call made on the line above.
      this.usingAssociationSource = this.obtainObjectsMicroflowCall.MicroflowId == null;
      // Taken once as a list; the grid shows this same list and numbers its rows from positions in
      // it.
      this.valueMappingElements = ((IExportMappingElementContainer)this.Element).Children.OfType<ExportMappingValueElement>().ToList();
    }

    public override void CollectControls(FormSpec form)
    {
      base.CollectControls(form);
      form.ControlMargin = 200;

      var entityGroup = form.AddGroupBox("Object mapping");
      entityGroup.AddTextBox("Entity").Get(() => string.Concat(this.Element.ExportEntitySource.EntityId));

      this.CollectEntitySourceControls(form);

      // The value element grid appears only when the container is an object element.
      var parent = this.Element as ExportMappingObjectElement;
      if (parent != null)
      {
        form.AddGroupBox("Attribute to value element mapping")
            .AddGrid("Value elements", () => this.valueMappingElements, this.InitValueElementsGrid, 200)
            .Resizable(true);
      }
    }

    private void InitValueElementsGrid(GridConfig<ExportMappingValueElement> config)
    {
      // Row number is the element's position plus one, so the third value element shows "3".
      config.AddTextColumn("", 24, element => (this.valueMappingElements.IndexOf(element) + 1).ToString())
            .FixedWidth(true);

      // The leading null is shown as "-" and lets the user clear the mapped attribute.
      var availableAttributes = new List<IAttr> { null };
      availableAttributes.AddRange(this.entity.GetAttributes(true, true, false));
      var kvl = KeyValueList<IAttr>.FromList(availableAttributes, attr => attr == null ? "-" : attr.NameAndType);
      config.AddDropDownColumn("From attribute", 6, kvl, element => element.Attribute)
            .Set((element, value) => element.Attribute = value);

      config.AddTextColumn("To value element", 6, element => element.Name + " (" + element.XmlType + ")")
            .ToolTip(element => element.DisplayPath);

      config.AddTextColumn("Occurrence", 2, element => element.Occurrence);

      config.AddTextColumn("Convert using", 5, element => string.Concat(element.ConverterId));

      config.AddButtonColumn("", 60, element => "Select...", this.SelectConverter)
            .FixedWidth(true);
    }

    private void SelectConverter(ExportMappingValueElement element)
    {
      var attribute = element.Attribute;
      var argumentType = element.XmlType;

      // A mapped attribute becomes the converter's single parameter, typed from the attribute;
      // with no attribute, no parameter is offered.
      var nameAndTypes = attribute != null ? ListUtil.New(new NameAndType(attribute.Name, DataType.FromAttribute(attribute))) : new List<NameAndType>();

      var microflow = element.Converter;
      var selectedMicroflow = CommonSelectors.SelectMicroflow(element, microflow, nameAndTypes, argumentType, ModuleCategory.General);
      // Only a returned result changes the converter, and a returned null clears ConverterId.
      if (selectedMicroflow.HasValue)
      {
        element.ConverterId = selectedMicroflow.Value == null ? null : selectedMicroflow.Value.Identifier;
      }

      // The form is refreshed even when no converter was chosen.
      this.RaiseControlValuesChanged();
    }

    private void CollectEntitySourceControls(FormSpec form)
    {
      var sourceGroup = form.AddGroupBox("Obtain the object(s) by");

      var sourceTable = sourceGroup.AddTable();

      var typeColumn = sourceTable.AddColumn(200);
      typeColumn.AddRadioButtonsBool("Source type", "Retrieving associated object(s)", "Calling a microflow")
                .ShowLabel(false)
                .Get(() => this.usingAssociationSource)
                .Set(v => this.usingAssociationSource = v);

      // Null is listed first and shown as "-", so no association can be picked.
      var availableAssociations = new List<IAssociation> { null };
      availableAssociations.AddRange(this.Element.ExportEntitySource.GetAllowedAssociations());

      var sourceColumn = sourceTable.AddColumn();
      sourceColumn.AddComboBox("Association", availableAssociations, association => association == null ? "-" : association.Identifier.ToString())
                  .ShowLabel(false)
                  .Get(() => this.association)
                  .Set(v => this.association = v);

      sourceColumn.AddTextBoxAndButtonSelector("Microflow", this.SelectMicroflow)
                  .ShowLabel(false)
                  .Get(() => string.Concat(this.obtainObjectsMicroflowCall.MicroflowId));

      sourceGroup.AddRadioButtonsEnum<ExportIfObjectNotFound>("If no object(s) were found")
                 .Get(() => this.Element.ExportEntitySource.ExportIfObjectNotFound)
                 .Set(v => this.Element.ExportEntitySource.ExportIfObjectNotFound = v);

      // The whole source group is read-only when the container is a choice element or the export
      // mapping itself.
      sourceGroup.SetChildrenEditable(!(this.Element.Container is ExportMappingChoiceElement) && !(this.Element.Container is ExportMapping));
    }

    private void SelectMicroflow()
    {
      var allowedArgments = this.Element.ExportEntitySource.GetAllowedArguments();
      // The dialog edits obtainObjectsMicroflowCall directly; the result reaches the element only
      // through BeforeCommit.
      using (var view = new ExportMicroFlowCallForm(this.obtainObjectsMicroflowCall, allowedArgments))
      {
        view.ShowDialog();
      }
    }

    public override bool BeforeCommit()
    {
      // Exactly one source is kept: the association branch drops the microflow call, and the other
      // branch clears the association id.
      if (this.usingAssociationSource)
      {
        this.Element.ExportEntitySource.Association = this.association;
        this.Element.ExportEntitySource.ObtainObjectsMicroflowCall = null;
      }
      else
      {
        this.Element.ExportEntitySource.AssociationId = null;
        this.Element.ExportEntitySource.ObtainObjectsMicroflowCall = this.obtainObjectsMicroflowCall;
      }

      return base.BeforeCommit();
    }
  }
}
