/*
 * Base for dialogs that edit one object mapping element: at construction it caches the element's
 * entity and a microflow call, then offers helpers that subclasses call to add a read-only schema
 * group, an entity group and a grid of the element's value children. Each grid row has a button
 * that opens a converter microflow picker and rebuilds the form after a choice.
 * SelectHandlerMicroflow edits the cached call in its own dialog and switches object handling to
 * Custom once a microflow is set. IsImport decides the title wording, the Key column and the
 * direction of converter arguments.
 */
using System.Collections.Generic;
using System.Globalization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Integration.View
{
    internal abstract class MappingElementForm : DefaultFormSpec
    {
        protected readonly IObjectMappingElement mappingElement;
        protected readonly IMappingMicroflowCall mappingMicroflowCall;
        private readonly Zenranix.Modeler.DomainModels.IEntity entity;

        protected MappingElementForm(IObjectMappingElement mappingElement)
        {
            this.mappingElement = mappingElement;
            entity = mappingElement.Entity;
            // If the element has no call yet, one is built from the element, so the handler dialog
            // always has an object to edit.
            mappingMicroflowCall = mappingElement.MappingMicroflowCall ?? new MappingMicroflowCall(mappingElement);
        }

        public override int Width { get { return 800; } }

        public override string Title
        {
            get
            {
                // create descriptive title
                var direction = mappingElement.IsImport ? "from" : "to";

                // The checks run in order, so a Choice element wins over everything else. For
                // example, an import element whose direct parent is a choice type yields "Map
                // entity 'X' from schema choice option element".
                if (mappingElement.ElementType == ElementType.Choice)
                    return $"Map entity '{entity.Name}' {direction} schema choice element";

                if (mappingElement.DirectParent != null && mappingElement.DirectParent.IsChoiceType)
                    return $"Map entity '{entity.Name}' {direction} schema choice option element";

                if (mappingElement.ElementType == ElementType.Inheritance)
                    return $"Map entity '{entity.Name}' {direction} schema inheritance element";

                return $"Map entity '{entity.Name}' {direction} schema object element '{mappingElement.DisplayNameAndType}'";
            }
        }
        protected void AutoFillAttributes()
        {
            Dialogs.Info(AutoFillAttributesExtensions.AutoFillAttributes(mappingElement, null));
        }

        protected void InitGrid(Zenranix.Modeler.Controls.Grids.IEtoGridConfig<IValueMappingElement> config, IUIFrameworkForm uiForm)
        {
            var attributes = mappingElement.GetAllowedAttributes();
            // The "-" entry with a null value comes first so the user can clear the attribute;
            // picking it sets Attribute to null.
            var allowedAttributes = new KeyValueList<IAttr> { new KeyValuePair<string, IAttr>("-", null) };
            foreach (var attribute in attributes)
            {
                allowedAttributes.Add(new KeyValuePair<string, IAttr>(attribute.NameAndType, attribute));
            }

            // The unnamed column shows the row's one-based position in ValueChildren, so the
            // element at index 0 shows "1".
            config.AddTextColumn(string.Empty, 24, element => (mappingElement.ValueChildren.IndexOf(element) + 1).ToString(CultureInfo.InvariantCulture)).FixedWidth(true);
            config.AddDropDownColumn("Entity attribute", 100, allowedAttributes, v => v.Attribute).Set((v, a) => v.Attribute = a);
            config.AddTextColumn("Schema value element", 100, child => child.DisplayNameAndType).ToolTip(child => child.DisplayPath);
            config.AddTextColumn("Occurrence", 30, v => v.DisplayOccurrence);
            config.AddTextColumn("Convert using", 100, v => v.ConverterId?.ToString() ?? "");
            // The row element and the form are passed on so SelectMicroflow can rebuild the form
            // once a converter is chosen.
            config.AddButtonColumn("", 60, v => "Select...", e => SelectMicroflow(e, uiForm)).FixedWidth(true);

            if (mappingElement.IsImport) //Import
            {
                config.AddCheckBoxColumn("Key", 40, v => v.IsKey).Set((v, isKey) => v.IsKey = isKey).FixedWidth(true);
            }
        }

        private void SelectMicroflow(IValueMappingElement valueElement, IUIFrameworkControl control)
        {
            var attr = valueElement.Attribute;
            var selectedMicreoflow = valueElement.Converter;
            var arguments = new List<NameAndType>();
            DataType targetType;
            // On import the schema value is the converter's single argument and its result must
            // fit the attribute, or is Void when no attribute is chosen. On export this is
            // reversed: the attribute, if any, is the argument and the schema value's type is the
            // target.
            if (valueElement.IsImport) //Import
            {
                // add value element as argument
                var argumentName = valueElement.Name.Replace("(", "").Replace(")", "");
                arguments.Add(new NameAndType(argumentName, valueElement.DataType));
                targetType = attr != null ? DataType.FromAttribute(attr) : DataType.Void;
            }
            else // Export
            {
                if (attr != null)
                    arguments.Add(new NameAndType(attr.Name, DataType.FromAttribute(attr)));
                targetType = valueElement.DataType;
            }
            var result = CommonSelectors.SelectMicroflow(mappingElement, selectedMicreoflow, arguments, targetType);
            // Cancelling the picker leaves the converter as it was and skips the rebuild.
            if (!result.HasValue)
                return;

            valueElement.Converter = result.Value;
            control.RebuildContents();
        }
        public void SelectHandlerMicroflow()
        {
            var allowedArguments = mappingElement.GetAllowedArguments();
            using (var form = new MappingMicroflowCallForm(mappingMicroflowCall, allowedArguments))
            {
                form.ShowDialog();
                // The dialog result is not read; handling becomes Custom whenever a microflow id
                // is present after the dialog closes, and it is not reverted when none is set.
                if (mappingMicroflowCall.MicroflowId != null)
                {
                    mappingElement.ObjectHandling = ObjectHandlingEnum.Custom;
                }
            }
        }

        protected void CollectSchemaControls(IGroup grp)
        {
            var schemaGroup = grp.AddGroupBox("Schema source");

            schemaGroup.AddTextBox("Name", readOnly: true).Get(() => mappingElement.DisplayName);
            schemaGroup.AddTextBox("Namespace", readOnly: true).Get(() => mappingElement.DisplayNamespace);
            schemaGroup.AddTextBox("Type", readOnly: true).Get(() => mappingElement.DisplayType);
            schemaGroup.AddTextBox("Type Namespace", readOnly: true).Get(() => mappingElement.DisplayTypeNamespace);
            schemaGroup.AddTextBox("Path", readOnly: true).Get(() => mappingElement.DisplayPath);
            schemaGroup.AddTextBox("Nillable", readOnly: true).Get(() => mappingElement.Nillable.ToString());
            schemaGroup.AddTextBox("MinOccurs", readOnly: true).Get(() => mappingElement.DisplayMinOccurs);
            schemaGroup.AddTextBox("MaxOccurs", readOnly: true).Get(() => mappingElement.DisplayMaxOccurs);
            schemaGroup.AddTextBox("Default name (map automatically)", readOnly: true).Get(() => mappingElement.DisplayMapAutomaticallyName);
        }

        protected void CollectEntityProperties(IGroup grp)
        {
            var entityName = "";

            // The entity text is captured once here, as EntityId's string form or empty when no id
            // is set, and is not refreshed afterwards.
            if (mappingElement.EntityId != null)
                entityName = mappingElement.EntityId.ToString();

            // entity group
            var entityGroup = grp.AddGroupBox("Entity");

            entityGroup.AddTextBox("Entity", readOnly: true).Get(() => entityName);
            entityGroup.AddRadioButtonsBool("Optional", "Yes", "No").Get(() => mappingElement.IsOptional);
        }
        public override string HelpPageName { get { return mappingElement.GetHelpPageName(); } }
    }
}
