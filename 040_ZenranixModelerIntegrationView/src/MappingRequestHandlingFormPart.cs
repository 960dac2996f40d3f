/*
 * Builds the export mapping group of a form that edits a MappingRequestHandling element. The group
 * holds a selector for the mapping document, a read-only display of the parameter types that
 * mapping expects, a combo box of in-scope variables that fit those types and, when enabled,
 * content type controls. Every getter and setter reads or writes the bound Element directly. When
 * the selector creates a new mapping, it is pre-filled from the operation returned by the
 * getOperation callback, the parameter name and the header flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Represents a form for configuring message mapping.
	/// </summary>
	internal class MappingRequestHandlingFormPart : OldDocumentObjectForm<MappingRequestHandling>
    {
        /// <summary>
        /// Called only when a new mapping is created, so the operation is looked up at that moment;
        /// when this is null, new mappings are accepted without pre-filling.
        /// </summary>
        private readonly Func<IOperationInfo> getOperation;
        /// <summary>
        /// Copied from IsSoapHeader once at construction and handed to every newly created mapping.
        /// </summary>
        private readonly bool isHeader;
        private readonly string parameterName;
        private readonly bool isContentTypeShown;

        public MappingRequestHandlingFormPart(MappingRequestHandling mappingRequestHandling, Func<IOperationInfo> getOperation, string parameterName, bool isContentTypeShown) : base(mappingRequestHandling)
        {
            isHeader = mappingRequestHandling.IsSoapHeader;
            this.getOperation = getOperation;
            this.parameterName = parameterName;
            this.isContentTypeShown = isContentTypeShown;
        }

        public override void CollectControls(FormSpec form)
        {
            base.CollectControls(form);
            CollectControls(form);
        }

        public void CollectControls(IGroup groupBase)
        {
            GroupBoxSpec group = groupBase.AddGroupBox("Export mapping");

            // Passing InitNewMapping lets a mapping created from this selector be filled in before
            // it is used.
            group.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(Element, "Mapping", current => CommonSelectors.SelectDocument(Element, current, true, null, InitNewMapping))
                 .Get(() => Element.MappingId)
                 .Set(v => Element.MappingId = v);
            // Shows the list's text form; with no mapping chosen this is the list holding only
            // DataType.Unknown.
            group.AddTextBox("Parameter type", null, true)
                 .Get(() => "" + GetParameterDataTypes());

            // The choices are computed once, when the control is collected, from the mapping
            // chosen at that time.
            group.AddComboBox("Parameter", GetParameters(), v => v)
                 .Get(() => Element.MappingVariableName)
                 .Set(v => Element.MappingVariableName = v);

            if (isContentTypeShown)
            {
                CollectContentTypeControls(group);
            }
        }

        private void CollectContentTypeControls(IGroup mappingGroup)
        {
            var mapping = Element.Mapping;
            // With no mapping the list is null, and a null Count compared with 1 is false, so both
            // branches below are skipped and no content type control appears.
            var allowedContentTypes = mapping?.AllowedContentTypes.ToList();

            // ReSharper disable once PossibleNullReferenceException
            if (allowedContentTypes?.Count > 1)
            {
                // A mapping is chosen here, so the mapped content type is the stored one.
                mappingGroup.AddRadioButtonsEnum<ContentType>("Content type", false)
                    .Get(() => Element.ContentType)
                    .Set(t => Element.ContentType = t);
            }
            else if (allowedContentTypes != null)
            {
                // With at most one allowed type the stored type is forced to it; for example, if
                // the only allowed type differs from the mapped one, ContentType is overwritten
                // and the user is told to confirm with OK. An empty list sets the enum's default
                // value.
                if (Element.MappedContentType != allowedContentTypes.FirstOrDefault())
                {
                    Element.ContentType = allowedContentTypes.FirstOrDefault();

                    Log.Info($"The mapping now produces {Element.MappedContentType}. Press 'OK' to save this change.");
                }
            }
        }

        private IEnumerable<string> GetParameters()
        {
            var dataTypesList = GetParameterDataTypes();
            // Keeps only variables whose data type can be used as one of the parameter types and
            // returns their names.
            return Element.ScopeVariables.Where(@var => @var.DataType.CanBeUsedAs(Element, dataTypesList)).Select(v => v.Name);
        }

        private DataTypesList GetParameterDataTypes()
        {
            // Falls back to a list holding DataType.Unknown when there is no mapping or it reports
            // no parameter types, so callers never receive null.
            DataTypesList parameterDataTypes = Element.Mapping?.ParameterDataTypes;
            if (parameterDataTypes == null)
            {
                parameterDataTypes = new DataTypesList
                {
                    DataType.Unknown
                };
            }

            return parameterDataTypes;
        }

        private bool InitNewMapping(IExportMapping exportMapping)
        {
            // Returns true whether or not the mapping was pre-filled, so the new mapping is always
            // accepted.
            if (getOperation != null)
            {
                InitNewMapping(exportMapping, getOperation(), parameterName, isHeader);
            }
            return true;
        }

        /// <summary>
        /// Links the mapping to the operation's web service, service name and operation name, using
        /// empty strings when operation or parameterName is null, then generates mapping elements
        /// below the root element node.
        /// </summary>
        private static void InitNewMapping(IExportMapping exportMapping, IOperationInfo operation, string parameterName, bool header)
        {
            exportMapping.ImportedWebServiceId = operation?.ImportedWebServiceIdentifier;
            exportMapping.ServiceName = operation == null ? "" : operation.Container.Name;
            exportMapping.OperationName = operation == null ? "" : operation.Name;
            exportMapping.ParameterName = parameterName ?? "";
            exportMapping.IsHeader = header;

            // The identifying fields above are assigned before the root element is read from the
            // mapping.
            IElement xsdElement = exportMapping.GetRootElement();
            ElementNode mappingNode = exportMapping.GetRootElementNode(false, xsdElement);
            new MappingElementGenerator(exportMapping).CreateMappingElements(mappingNode);
        }
    }
}
