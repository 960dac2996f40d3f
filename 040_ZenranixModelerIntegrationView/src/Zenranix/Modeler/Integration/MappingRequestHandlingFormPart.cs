using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Provides the properties in the properties pane in the Model modeler for an instance of Zenranix.Modeler.Integration.MappingRequestHandling.
    /// </summary>
    /// <seealso cref="T:Zenranix.Modeler.Integration.MappingRequestHandling" />
    /// <seealso cref="T:Zenranix.Modeler.Common.OldDocumentObjectForm`1" />
    internal class MappingRequestHandlingFormPart : OldDocumentObjectForm<MappingRequestHandling>
    {
        private readonly Func<IOperationInfo> getOperation;
        private readonly bool isHeader;
        private readonly string parameterName;
        private readonly bool isContentTypeShown;

        /// <summary>
        /// Initializes a new instance of the Zenranix.Modeler.Integration.MappingRequestHandlingFormPart class.
        /// </summary>
        /// <param name="mappingRequestHandling">Backing object for this form part.</param>
        /// <param name="getOperation">Function to get selected operation. Null if no operation selected.</param>
        /// <param name="parameterName">>Name of the operation parameter being mapped.</param>
        /// <param name="isContentTypeShown">Controls whether content type selection is shown.</param>
        public MappingRequestHandlingFormPart(MappingRequestHandling mappingRequestHandling, Func<IOperationInfo> getOperation, string parameterName, bool isContentTypeShown) : base(mappingRequestHandling)
        {
            // Read once at construction; the header flag later given to new mappings is this
            // value, not a later one.
            isHeader = mappingRequestHandling.IsSoapHeader;
            this.getOperation = getOperation;
            this.parameterName = parameterName;
            this.isContentTypeShown = isContentTypeShown;
        }

        /// <summary>
        /// Collect the form controls.
        /// </summary>
        /// <param name="form">The form spec instance.</param>
        public override void CollectControls(FormSpec form)
        {
            base.CollectControls(form);
            // The same controls can also be added to any other group through the public overload.
            this.CollectControls((IGroup)form);
        }

        /// <summary>
        /// Collect the group base controls.
        /// </summary>
        /// <param name="groupBase">The group base.</param>
        public void CollectControls(IGroup groupBase)
        {
            // Export mapping
            GroupBoxSpec mappingGroup = GroupUtil.AddGroupBox(groupBase, "Export mapping");
            // The selector can create a new export mapping, which InitNewMapping fills in before
            // it is used.
            mappingGroup.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(
                Element, "Mapping",
                current => CommonSelectors.SelectDocument<ExportMapping>(Element, current, true, null, InitNewMapping, ModuleCategory.Integration_ZenranixConnectors))
                .Get(() => Element.MappingId)
                .Set(v => Element.MappingId = v);
            GroupUtil.AddTextBox(mappingGroup, "Parameter type").Get(() => GetParameterDataTypes().ToString());
            // The choices are computed once, when the controls are collected, so picking another
            // mapping does not refresh this list.
            GroupUtil.AddComboBox<string>(mappingGroup, "Parameter", GetParameters(), v => v)
                .Get(() => Element.MappingVariableName)
                .Set(v => Element.MappingVariableName = v);
            // When hidden, the mapped content type is neither shown nor brought into line with the
            // mapping.
            if (isContentTypeShown)
            {
                CollectContentTypeControls(mappingGroup);
            }
        }

        /// <summary>
        /// Collects the content type controls.
        /// </summary>
        /// <param name="mappingGroup">The mapping group.</param>
        private void CollectContentTypeControls(IGroup mappingGroup)
        {
            var exportMapping = Element.Mapping;
            var availableMappingTypes = exportMapping?.AllowedContentTypes.ToList();
            // A radio choice appears only when the mapping allows more than one content type.
            if (availableMappingTypes != null && availableMappingTypes.Count() > 1)
            {
                View.GroupUtil.AddRadioButtonsNullableEnum<ContentType>(mappingGroup, "Content type")
                    .Get(() => Element.MappedContentType)
                    .Set(t => Element.MappedContentType = t);
            }
            else if (availableMappingTypes != null)
            {
                var mappedMappingType = Element.MappedContentType;
                if (mappedMappingType != availableMappingTypes.FirstOrDefault())
                {
                    Element.MappedContentType = availableMappingTypes.FirstOrDefault();
                    Log.Info($"The mapping now produces {Element.MappedContentType}. Press 'OK' to save this change.");
                }
            }
        }

        /// <summary>
        /// Gets the parameter data types.
        /// </summary>
        /// <returns>Parameter data types.</returns>
        private DataTypesList GetParameterDataTypes()
        {
            // With no mapping selected, or no types on it, this falls back to a list holding only
            // Unknown, so callers never receive null.
            var parameterDataTypes = Element.Mapping?.ParameterDataTypes;
            if (parameterDataTypes == null)
            {
                parameterDataTypes = new DataTypesList { DataType.Unknown };
            }

            return parameterDataTypes;
        }

        private IEnumerable<string> GetParameters()
        {
            var parameterDataTypes = GetParameterDataTypes();
            // Only variables in scope whose type can be used as one of the mapping's parameter
            // types are offered.
            return Element.ScopeVariables.Where(var => var.DataType.CanBeUsedAs(Element, parameterDataTypes)).Select(v => v.Name);
        }

        /// <summary>
        /// Initializes a new instance of a mapping, automatically filling in mapping with the desired fields.
        /// </summary>
        /// <param name="exportMapping">Mapping to fill in.</param>
        private bool InitNewMapping(IExportMapping exportMapping)
        {
            // Without an operation source the new mapping is left unfilled, but creation still
            // goes ahead.
            if (getOperation != null)
            {
                InitNewMapping(exportMapping, getOperation(), parameterName, isHeader);
            }

            return true;
        }

        private static void InitNewMapping(IExportMapping exportMapping, IOperationInfo operation, string parameterName, bool header)
        {
            // A null operation leaves the service id null and the service and operation names
            // empty.
            exportMapping.ImportedWebServiceId = operation?.ImportedWebServiceIdentifier;
            exportMapping.ServiceName = operation == null ? "" : operation.Container.Name;
            exportMapping.OperationName = operation == null ? "" : operation.Name;
            exportMapping.ParameterName = parameterName ?? "";
            exportMapping.IsHeader = header;

            // The service fields must be set first, because the root element and the generated
            // mapping elements come from them.
            var rootElement = exportMapping.GetRootElement();
            ElementNode rootNode = exportMapping.GetRootElementNode(false, rootElement);
            new MappingElementGenerator(exportMapping).CreateMappingElements(rootNode);
        }
    }
}
