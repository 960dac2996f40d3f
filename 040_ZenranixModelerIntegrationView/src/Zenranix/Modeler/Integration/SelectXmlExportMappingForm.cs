/*
 * Form on a web service call action for choosing a domain-to-XML export mapping and the variable
 * passed to it. The parameter type shown and the variables offered both come from the currently
 * chosen mapping. Only scope variables usable as its parameter type are listed, and none are
 * listed when the mapping is unset or has no parameter. When a new mapping is created from the
 * selector, it is filled with the action's current operation, parameter name and header flag.
 * Mapping elements are then generated for every element under the chosen root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	class SelectXmlExportMappingForm : OldDocumentObjectForm<WebServiceCallAction>
	{
		private ExportMappingIdentifier mappingId;
		private readonly Func<IOperationInfo> getOperation;
		private readonly bool isHeader;
		private readonly XmlQualifiedName parameterName;

		public SelectXmlExportMappingForm(WebServiceCallAction action, ExportMappingIdentifier mapping, string argumentName, Func<IOperationInfo> getOperation,
		                                  bool isHeader, XmlQualifiedName parameterName)
			: base(action)
		{
			this.mappingId = mapping;
			// This must follow the mappingId assignment, because GetParameters reads MappingId.
			// The initial variable is the compatible one named argumentName, or null if none
			// matches.
			this.MappingVariable = GetParameters().FirstOrDefault(v => v.Name == argumentName);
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
			this.CollectControls(form);
		}

		public void CollectControls(IGroup groupBase)
		{
			groupBase.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(this.Element, "Domain-to-XML mapping",
				(current) => CommonSelectors.SelectDocument<ExportMapping>(this.Element, current, true, null, InitNewMapping, ModuleCategory.All))
				.Get(() => mappingId)
				.Set((v) => mappingId = v);

			// Display only, with no setter: shows the mapping's parameter type or "(none)".
			groupBase.AddTextBox("Parameter type")
				.Get(OnGetParameter);

			groupBase.AddComboBox("Parameter", GetParameters(), (v) => v.DisplayMember)
				.Get(() => this.MappingVariable)
				.Set((v) => this.MappingVariable = v);
		}

		private string OnGetParameter()
		{
			DataType? parameterDataType = GetParameterDataType();
			return parameterDataType == null ? "(none)" : parameterDataType.ToString();
		}

		private IEnumerable<Variable> GetParameters()
		{
			DataType? parameterDataType = GetParameterDataType();
			return parameterDataType == null
				? Enumerable.Empty<Variable>()
				: Element.ScopeVariables.Where(var => var.DataType.CanBeUsedAs(Element, parameterDataType.Value));
		}

		private DataType? GetParameterDataType()
		{
			// Null covers two cases, an unresolved mapping and a mapping without a parameter, and
			// callers treat both alike.
			var mappingParameter = false;
			var mappingParameterDataType = DataType.Unknown;
			var exportMapping = MappingId.Resolve(Element);
			if (exportMapping != null)
			{
				mappingParameter = exportMapping.HasParameter;
				// the last of the allowed types: the list for a to-many parameter, else the object
				mappingParameterDataType = exportMapping.ParameterDataTypes.Last();
			}
			if (!mappingParameter)
				return null;
			return mappingParameterDataType;
		}

		/// <summary>
		/// Creation callback for the selector. It always reports true and calls getOperation at
		/// this moment, so the mapping reflects the operation chosen when it is created rather than
		/// when the form opened.
		/// </summary>
		private bool InitNewMapping(ExportMapping exportMapping)
		{
			InitNewMapping(exportMapping, getOperation(), parameterName, isHeader);
			return true;
		}

		private static void InitNewMapping(ExportMapping exportMapping, IOperationInfo operation, XmlQualifiedName parameterName, bool header)
		{
			// Without an operation the service link is null and the names are empty strings.
			exportMapping.ImportedWebServiceId = operation == null ? null : operation.ImportedWebServiceIdentifier;
			exportMapping.ServiceName = operation == null ? "" : operation.Container.Name;
			exportMapping.OperationName = operation == null ? "" : operation.Name;
			// Concatenation turns a null name into an empty string; otherwise it uses
			// XmlQualifiedName's text form, which includes the namespace when there is one.
			exportMapping.ParameterName = parameterName + "";
			exportMapping.IsHeader = header;
			CreateElementsFromParameter(exportMapping, parameterName, header);
		}

		private static void CreateElementsFromParameter(ExportMapping exportMapping, XmlQualifiedName parameterName, bool isHeader)
		{
			var webService = exportMapping.ImportedWebServiceId.Resolve(exportMapping);
			if (webService == null)
				return;
			IElement element;
			// An empty parameter name means the operation's whole request or header element is
			// mapped. Otherwise the named complex parameter is used, and only if it is an object
			// type.
			if (parameterName.IsEmpty)
			{
				var operation = webService.FindOperation(exportMapping.ServiceName, exportMapping.OperationName);
				element = operation.GetRequestElement(isHeader);
			}
			else
			{
				var parameter = webService.FindComplexParameter(exportMapping.ServiceName, exportMapping.OperationName, exportMapping.ParameterName, isHeader);
				if (!parameter.Element.IsObjectType)
					return;
				element = parameter.Element;
			}

			// Every element below the root is checked, so all of them get mapped.
			var rootElementNode = exportMapping.GetRootElementNode(false, element);
			rootElementNode.CheckAll();
			new MappingElementGenerator(exportMapping).CreateMappingElements(rootElementNode);
		}
	}
}
