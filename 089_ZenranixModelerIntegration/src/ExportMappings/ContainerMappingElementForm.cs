/*
 * Provides an editor form for a container mapping element in an export mapping. It shows the
 * element's entity and lets the user obtain objects either by retrieving an association or by
 * calling a microflow. For object elements, it also maps entity attributes to value elements and
 * picks converter microflows. The chosen association and source kind are held in fields while the
 * form is open, and BeforeCommit writes back only the selected source kind. Grid and selector
 * callbacks write attribute and converter choices directly onto the child value elements.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Integration.ExportMappings.MappingElements;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Specs.ControlSpecs;
using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;
using Zenranix.Modeler.Utility.UIFramework.Specs;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration.ExportMappings
{
    internal class ContainerMappingElementForm : OldDocumentObjectForm<IMappingElementContainerElement>
    {
        /// <summary>
        /// Either the entity source's existing call, or a new call bound to that source when none
        /// exists; the microflow dialog edits this object in place.
        /// </summary>
        private readonly MicroflowCall obtainObjectsMicroflowCall;
        private AbstractAssociation association;
        private readonly Entity entity;
        /// <summary>
        /// True when the call has no microflow, so a new or association-based element opens with
        /// the association option selected.
        /// </summary>
        private bool usingAssociationSource;
        /// <summary>
        /// Taken once at construction; grid rows and their displayed numbers come from positions in
        /// this list.
        /// </summary>
        private readonly IList<MappingValueElement> valueMappingElements;

        public ContainerMappingElementForm(IMappingElementContainerElement obj) : base(obj)
        {
            obtainObjectsMicroflowCall = Element.EntitySource.ObtainObjectsMicroflowCall ?? new MicroflowCall(Element.EntitySource);
            entity = IdentifierUtil.Resolve(Element.EntitySource.EntityId, obj);
            association = Element.EntitySource.Association;
            usingAssociationSource = obtainObjectsMicroflowCall.MicroflowId == null;
            valueMappingElements = Element.Children.OfType<MappingValueElement>().ToList();
        }

        public override void CollectControls(FormSpec form)
        {
            base.CollectControls(form);
            form.ControlMargin = 200;

            GroupBoxSpec group = form.AddGroupBox("Object mapping");
            // Concatenating with an empty string shows a null entity id as empty text instead of
            // failing.
            group.AddTextBox("Entity").Get(() => "" + Element.EntitySource.EntityId);
            CollectEntitySourceControls(form);

            // Only object elements get the attribute-to-value grid; other container kinds show
            // just the source controls.
            if (Element is MappingObjectElement)
            {
                group = form.AddGroupBox("Attribute to value element mapping");
                group.AddGrid<MappingValueElement>("Value elements", () => valueMappingElements, InitValueElementsGrid, 200).Resizable();
            }
        }

        private void InitValueElementsGrid(GridConfig<MappingValueElement> config)
        {
            // One-based position, e.g. the third element in the list is shown as "3".
            config.AddTextColumn("", 24, element => (valueMappingElements.IndexOf(element) + 1).ToString()).FixedWidth();
            // The leading null entry lets a value element stay unmapped; it is displayed as "-".
            List<Attr> allowedAttributes = new List<Attr> { null };
            // Offers stored attributes, inherited ones included, and leaves out non-stored ones.
            allowedAttributes.AddRange(entity.GetAttributes(inclInherited: true, inclStorable: true, inclNonStored: false));
            KeyValueList<Attr> options = KeyValueList<Attr>.FromList(allowedAttributes, attr => {
                return attr == null ? "-" : attr.NameAndType;
            });
            config.AddDropDownColumn("From attribute", 6, options, 
                                     element => element.Attribute).Set((element, value) => element.Attribute = value);
            config.AddTextColumn("To value element", 6, element => element.Name + " (" + element.XmlType + ")")
                .ToolTip(element => element.DisplayPath);
            config.AddTextColumn("Occurrence", 2, element => element.Occurrence);
            config.AddTextColumn("Convert using", 5, element => string.Concat(element.ConverterId));
            config.AddButtonColumn("", 60, element => "Select...", SelectConverter).FixedWidth();
        }

        private void SelectConverter(MappingValueElement element)
        {
            Attr fromAttribute = element.Attribute;
            DataType toType = element.XmlType;
            // With an attribute chosen, the converter must take one input named and typed after
            // it, e.g. an attribute Price gives an input Price of that attribute's data type;
            // without one, no inputs are allowed.
            var allowedInput = fromAttribute != null ? ListUtil.New(new NameAndType(fromAttribute.Name, DataType.FromAttribute(fromAttribute))) : new List<NameAndType>();
            Option<Microflow> result = CommonSelectors.SelectMicroflow(element, element.Converter, allowedInput, toType, ModuleCategory.All);
            // The converter changes only when the selector yields a value; a null microflow inside
            // that value clears ConverterId.
            if (result.HasValue)
            {
                element.ConverterId = result.Value == null ? null : result.Value.Identifier;
            }
            // Refreshes the grid so the "Convert using" column shows the new id.
            RaiseControlValuesChanged();
        }
        
        private void CollectEntitySourceControls(FormSpec form)
        {
            GroupBoxSpec group = form.AddGroupBox("Obtain the object(s) by");

            TableSpec table = group.AddTable(0);
            ColumnSpec column = table.AddColumn(200, true);
            column.AddRadioButtonsBool("Source type", "Retrieving associated object(s)", "Calling a microflow", true, 6).ShowLabel(false)
                .Get(() => usingAssociationSource)
                .Set(v => usingAssociationSource = v);
            
            // The leading null entry appears as "-" and stands for no association chosen.
            List<AbstractAssociation> allowedAssociations = new List<AbstractAssociation> { null };
            allowedAssociations.AddRange(Element.EntitySource.GetAllowedAssociations());
            ColumnSpec column2 = table.AddColumn(0, false);
            column2.AddComboBox("Association", allowedAssociations, aa => aa == null ? "-" : aa.Identifier.ToString()).ShowLabel(false)
                .Get(() => association)
                .Set(v => association = v);

            column2.AddTextBoxAndButtonSelector("Microflow", SelectMicroflow).ShowLabel(false)
                .Get(() => "" + obtainObjectsMicroflowCall.MicroflowId);

            group.AddRadioButtonsEnum<IfObjectNotFound>("If no object(s) were found", false, null)
                .Get(() => Element.EntitySource.IfObjectNotFound)
                .Set(v => Element.EntitySource.IfObjectNotFound = v);

            // Source settings are read-only when the container is a choice element or the export
            // mapping itself.
            group.SetChildrenEditable(!(Element.Container is MappingChoiceElement) && !(Element.Container is ExportMapping));
        }

        private void SelectMicroflow()
        {
            List<ArgumentItem> list = Element.EntitySource.GetAllowedArguments();
            // The dialog writes straight into the shared call object, so no result needs copying
            // back here.
            using (MicroFlowCallForm form = new MicroFlowCallForm(obtainObjectsMicroflowCall, list))
            {
                form.ShowDialog();
            }
        }

        public override bool BeforeCommit()
        {
            // Sets the chosen source and clears the other, so the entity source never keeps both
            // an association and a microflow call.
            if (usingAssociationSource)
            {
                Element.EntitySource.Association = association;
                Element.EntitySource.ObtainObjectsMicroflowCall = null;
            }
            else 
            {
                Element.EntitySource.AssociationId = null;
                Element.EntitySource.ObtainObjectsMicroflowCall = obtainObjectsMicroflowCall;
            }
            
            // The base commit runs last, after the source has been written.
            return base.BeforeCommit();
        }
    }
}
