/*
 * Defines the dialog that maps an XML object element to an entity. It covers the association to
 * the parent, how an object is obtained (find method, fallback and custom microflow), and which
 * attribute, converter and key flag each child value element gets. Association, handling,
 * attribute and key edits go straight to the element through setters. The custom handler call is
 * either the element's existing call or a new one, and is assigned to or cleared from the element
 * only in OnOKPressed. Separate selectors handle converters and the handler; the handler dialog
 * gets arguments built from the mapping parameter, the parent entity and primitive child values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    class ObjectMappingForm : DefaultFormSpec
    {
        private readonly MappingObjectElement element;
        private readonly Entity entity;
        private readonly MicroflowCall customHandlerCall;

        public ObjectMappingForm(MappingObjectElement element)
        {
            this.element = element;
            entity = element.Entity;
            // A fresh MicroflowCall is created when the element has none, so the handler button
            // always has a call to edit.
            customHandlerCall = element.CustomHandlerCall ?? new MicroflowCall(element);
        }

        public override int Width
        {
            get { return 800; }
        }

        public override string Title
        {
            get { return "Map Object Element '{0}' to Entity '{1}'".F(element.Name, entity.Name); }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec objectMappingGroup = grp.AddGroupBox("Object Mapping");
            objectMappingGroup.AddTextBox("Entity").Get(() => element.EntityId.ToString());

            // A null entry is put first so the combo box can show "-" for no association.
            var associations = ObjectUtil.Singleton((AbstractAssociation)null)
                .Concat(element.GetAllowedAssociations());

            objectMappingGroup.AddComboBox("Association to parent", associations, a => a == null ? "-" : a.Identifier.ToString())
                .Get(() => element.Association)
                .Set(v => element.Association = v);

            GroupBoxSpec handlerObjectGroup = grp.AddGroupBox("To obtain an object");
            var handlerObjectColSpecs = handlerObjectGroup.AddTable();
            ColumnSpec handlerObjectCol1 = handlerObjectColSpecs.AddColumn(500, true);
            handlerObjectCol1.AddRadioButtonsEnum<ObjectHandlingEnum>("Find method")
                .Get(() => element.ObjectHandling)
                .Set(v => element.ObjectHandling = v);

            handlerObjectCol1.AddRadioButtonsEnum<ObjectHandlingBackupEnum>("If no object was found")
                .Get(() => element.ObjectHandlingBackup)
                .Set(v => element.ObjectHandlingBackup = v)
                .Editable(element.ObjectHandling != ObjectHandlingEnum.Create);

            ColumnSpec handlerObjectCol2 = handlerObjectColSpecs.AddColumn(100, false);
            // A read-only text box shows the chosen microflow id; concatenating with "" turns a
            // null id into an empty string.
            handlerObjectCol2.AddTextBoxAndButton("Get object microflow", "Select...", SelectHandlerMicroflow, readOnly: true)
                .ShowLabel(false)
                .Get(() => "" + customHandlerCall.MicroflowId);

            GroupBoxSpec valueElementsGroup = grp.AddGroupBox("Value element to attribute mapping");
            // The grid rows are the element's value-element children, and InitGrid sets up their
            // columns.
            valueElementsGroup.AddGrid("Grid", () => element.GetChildren<MappingValueElement>(),
                                      config => InitGrid(config, uiForm), 260);
        }
        
        private void InitGrid(GridConfig<MappingValueElement> obj, IUIFrameworkForm uiForm)
        {
            obj.AddTextColumn("Value element", 100, child => child.Name + " (" + child.XmlType + ")")
                .ToolTip(child => child.DisplayPath);

            // Only attributes for which CanWrite succeeds are offered, and the flags allow
            // inherited and calculated ones.
            var attributes = entity.GetAttributes(withInherited: true, withCalculated: true, withOwn: false)
                                   .Where(a => a.CanWrite().Successful)
                                   .ToList();

            var attributeValues = new KeyValueList<Attr>();
            // The "-" entry maps to null so a value element can be left without an attribute.
            attributeValues.Add(new KeyValuePair<string, Attr>("-", null));

            foreach (var a in attributes)
            {
                attributeValues.Add(new KeyValuePair<string, Attr>(a.NameAndType, a));
            }

            obj.AddDropDownColumn("Attribute", 100, attributeValues, v => v.Attribute)
                .Set((v, a) => v.Attribute = a);

            // Shows the converter id, or an empty string when no converter is set.
            obj.AddTextColumn("Convert using", 100, v => string.Empty + v.ConverterId);

            // The Select button opens converter selection for that row.
            obj.AddButtonColumn("", 60, v => "Select...", e => SelectElement(e, uiForm))
                .FixedWidth(true);
            obj.AddCheckBoxColumn("Key", 40, v => v.IsKey).Set((v, isKey) => v.IsKey = isKey)
                .FixedWidth(true);
        }

        private void SelectElement(MappingValueElement valueElement, IUIFrameworkForm uiForm)
        {
            Attr attr = valueElement.Attribute;
            Microflow converterResult = valueElement.Converter;
            // The value element itself is passed as an extra parameter, by name and XML type.
            var additionalParameters = ListUtil.New(new NameAndType(valueElement.Name, valueElement.XmlType));
            // The required return type comes from the mapped attribute, or is Void when the row
            // has no attribute.
            DataType requiredType = attr != null ? DataType.FromAttribute(attr) : DataType.Void;
            var selectedMicroflow = CommonSelectors.SelectMicroflow(element, converterResult, additionalParameters,
                                                                    requiredType, ModuleCategory.JavaScript);
            if (selectedMicroflow.HasValue)
            {
                valueElement.Converter = selectedMicroflow.Value;

                // Rebuilding redraws the form so the grid shows the new converter.
                uiForm.RebuildContents();
            }
        }

        private void SelectHandlerMicroflow()
        {
            var arguments = new List<ArgumentItem>();

            var mapping = (ImportMapping)element.GetDocument();
            if (mapping.ParameterId != null)
            {
                // The mapping parameter is offered first, at level 0, only when one is configured.
                arguments.Add(new ArgumentItem(0, new ElementPath(new System.Xml.XmlQualifiedName("(parameter)"), new System.Xml.XmlQualifiedName("")), DataType.Object(mapping.ParameterId, mapping)));
            }

            var objectContainer = element.Container as MappingObjectElement;
            Entity parentEntity;
            // The parent entity is offered only when the container is an object element whose
            // entity is set.
            if (objectContainer != null && (parentEntity = objectContainer.Entity) != null)
            {
                arguments.Add(new ArgumentItem(0, new ElementPath(new System.Xml.XmlQualifiedName("(parent)"), new System.Xml.XmlQualifiedName("")), DataType.Object(parentEntity)));
            }

            var primitiveChildren = element.GetChildren<MappingValueElement>().ToList();

            // Child values use level i + 1, so the first child gets 1 and the second gets 2, while
            // the parameter and parent use 0.
            for (int i = 0; i < primitiveChildren.Count; i++)
            {
                var child = primitiveChildren[i];
                DataType type = child.XmlType;

                var converter = child.Converter;
                if (converter != null)
                {
                    // A converter replaces the XML type with its return type, and only primitive
                    // results are offered. For example, a child whose converter returns an object
                    // is skipped.
                    type = converter.ReturnType;
                }

                if (type.IsPrimitive)
                {
                    arguments.Add(new ArgumentItem(i + 1, child.Path, type));
                }
            }

            // The dialog works on customHandlerCall; whether a microflow was chosen is checked
            // later, in OnOKPressed.
            using (var dlg = new MicroFlowCallForm(customHandlerCall, arguments))
            {
                dlg.ShowDialog();
            }
        }

        public override bool OnOKPressed()
        {
            // A false result from the base check is returned before any handler checks run.
            if (!base.OnOKPressed())
            {
                return false;
            }

            // Custom handling cannot be confirmed until a handler microflow has been chosen.
            if (element.ObjectHandling == ObjectHandlingEnum.Custom &&
                customHandlerCall.MicroflowId == null)
            {
                Dialogs.Error("Please select a custom object handler.");
                return false;
            }

            // The handler call is kept only for Custom handling; any other mode clears it from the
            // element.
            element.CustomHandlerCall = element.ObjectHandling == ObjectHandlingEnum.Custom ? customHandlerCall : null;

            return true;
        }
    }
}
