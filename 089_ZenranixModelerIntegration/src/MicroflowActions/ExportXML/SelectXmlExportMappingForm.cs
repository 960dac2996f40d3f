/*
 * Form on a Call Web Service action for choosing the domain-to-XML export mapping for one argument
 * and the scope variable passed to it. The mapping's parameter type, found by
 * GetParameterDataType, drives both the read-only type box and the variables offered. When the
 * selector creates a new mapping, InitNewMapping fills it from the operation supplied through
 * getOperation and, where it can, builds its element tree from the operation's request schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.ExportMappings.MappingElements;
using Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Forms;
using Schema.DataContract;

namespace Zenranix.Modeler.Integration.MicroflowActions.ExportXML
{
	class SelectXmlExportMappingForm : OldDocumentObjectForm<CallWebServiceAction>
	{
		private ExportMappingIdentifier mappingId;

		private readonly Func<OperationInfo> getOperation;
		private readonly bool isHeader;
		private readonly XmlQualifiedName parameterName;

		public SelectXmlExportMappingForm(CallWebServiceAction action, ExportMappingIdentifier mapping, string argumentName, Func<OperationInfo> getOperation, bool isHeader, XmlQualifiedName parameterName)
			: base(action)
		{
			this.mappingId = mapping;
			// Reads mappingId through GetParameters, so mappingId must be assigned first; the
			// fields set below are not needed here.
			MappingVariable = GetParameters().FirstOrDefault(v => v.Name == argumentName);
			this.getOperation = getOperation;
			this.isHeader = isHeader;
			this.parameterName = parameterName;
		}

		public Variable MappingVariable { get; private set; }

		public ExportMappingIdentifier MappingId
		{
			get { return mappingId; }
		}

		public override void CollectControls(FormSpec form)
		{
			base.CollectControls(form);
			// Adds the mapping controls into the same form after the base controls.
			CollectControls((IGroup)form);
		}

		public void CollectControls(IGroup groupBase)
		{
			groupBase.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(Element, "Domain-to-XML mapping", current => Element.SelectDocument(current, true, null, InitNewMapping))
					  .Get(() => mappingId)
					  .Set(v => mappingId = v);

			groupBase.AddTextBox("Parameter type")
				.Get(OnGetParameter);

			groupBase.AddComboBox("Parameter", GetParameters(), v => v.DisplayMember)
				.Get(() => MappingVariable)
				.Set(v => MappingVariable = v);
		}

		private string OnGetParameter()
		{
			var parameter = GetParameterDataType();
			return parameter == null ? "(none)" : parameter.Value.ToString();
		}

		private IEnumerable<Variable> GetParameters()
		{
			var parameterType = GetParameterDataType();
			return parameterType == null ? Enumerable.Empty<Variable>() : Element.ScopeVariables.Where(var => var.DataType.CanBeUsedAs(parameterType.Value));
		}

		private DataType? GetParameterDataType()
		{
			bool hasParameter = false;
			DataType parameterType = DataType.Unknown;
			ExportMapping mapping = IdentifierUtil.ApplyResolve(MappingId, Element);
			if (mapping != null)
			{
				hasParameter = mapping.HasParameter;
				parameterType = mapping.ParameterDataType;
			}
			// A missing or unresolved mapping leaves hasParameter false, so those cases also
			// return null.
			if (!hasParameter)
				{
					return null;
				}
			return parameterType;
		}

		private bool InitNewMapping(ExportMapping mapping)
		{
			InitNewMapping(mapping, getOperation(), parameterName, isHeader);
			return true;
		}

		private static void InitNewMapping(ExportMapping mapping, OperationInfo operation, XmlQualifiedName parameterName, bool header)
		{
			// With no operation the mapping gets no web service id and empty service and operation
			// names; otherwise the id comes from the operation's container three levels up.
			mapping.ImportedWebServiceId = operation == null ? null : (ImportedWebServiceIdentifier)operation.Container.Container.Container.Identifier;
			mapping.ServiceName = operation == null ? "" : operation.Container.Name;
			mapping.OperationName = operation == null ? "" : operation.Name;
			// Concatenating with "" turns the qualified name into a string and gives "" when it is
			// null.
			mapping.ParameterName = "" + parameterName;
			mapping.IsHeader = header;
			CreateElementsFromParameter(mapping, parameterName, header);
		}
		
		private static void CreateElementsFromParameter(ExportMapping mapping, XmlQualifiedName parameterName, bool isHeader)
		{
			var service = IdentifierUtil.ApplyResolve(mapping.ImportedWebServiceId, mapping);
			// An unresolved web service, as when no operation was given, leaves the mapping
			// without a root element.
			if (service == null)
			{
				return;
			}
			
			Element element;
			
			// An empty qualified name selects the whole request element, header or body according
			// to isHeader; otherwise the named complex parameter is looked up.
			if (parameterName.IsEmpty)
			{
				//Full body
				OperationInfo operation = service.FindOperation(mapping.ServiceName, mapping.OperationName);
				element = operation.GetRequestElement(isHeader);
			}
			else
			{
				var parameter = service.FindComplexParameter(mapping.ServiceName, mapping.OperationName, parameterName, XmlQualifiedName.Empty, isHeader);
				// A parameter whose element is not an object type gets no generated elements.
				if (parameter.Element.IsObjectType == false)
				{
					return;
				}
				element = parameter.Element;
			}
			var schemaTree = new SchemaNodeViewModel(element);
			// Builds the mapping element tree from a schema view of the element, starting with no
			// parent, and stores it as the mapping's root.
			MappingElement root = new ExportMappingGenerator().CreateMappingElement(schemaTree, null, mapping);
			mapping.RootElement = (MappingObjectElement) root;
		}
	}
}
