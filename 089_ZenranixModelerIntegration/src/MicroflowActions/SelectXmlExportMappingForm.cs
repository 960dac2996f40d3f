/*
 * A dialog for choosing the domain-to-XML export mapping and the source variable for a web service
 * call argument. The chosen mapping sets the parameter type: GetParameterDataType resolves it, the
 * read-only text box shows it, and GetParameters offers only scope variables usable as that type.
 * When a new mapping is created from the selector, InitNewMapping fills in the web service id and
 * the service, operation and parameter names, then builds a root mapping element from the schema.
 * After editing, the choices are read back through MappingId and MappingVariable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	internal class SelectXmlExportMappingForm : OldDocumentObjectForm<CallWebServiceAction>
	{
		private ExportMappingIdentifier mappingId;
		private readonly Func<OperationInfo> getOperation;
		private readonly bool isHeader;
		private readonly XmlQualifiedName parameterName;

		public SelectXmlExportMappingForm(CallWebServiceAction action, ExportMappingIdentifier mapping, string argumentName, Func<OperationInfo> getOperation, bool isHeader, XmlQualifiedName parameterName) : base(action) {
			mappingId = mapping;
			// Looked up among the variables that fit the starting mapping's parameter type, so it
			// is null when the name is absent or its type no longer fits.
			MappingVariable = GetParameters().FirstOrDefault(v => v.Name == argumentName);
			this.getOperation = getOperation;
			this.isHeader = isHeader;
			this.parameterName = parameterName;
		}

		public Variable MappingVariable { get; private set; }

		public ExportMappingIdentifier MappingId {
			get{
				return mappingId;
			}
		}

		public override void CollectControls(FormSpec form)
		{
			base.CollectControls(form);
			// The cast makes the call pick the IGroup overload instead of calling this method
			// again.
			CollectControls((IGroup)form);
		}

		public void CollectControls(IGroup groupBase)
		{
			groupBase.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(this.Element, "Domain-to-XML mapping", current => this.Element.SelectDocument(current, true, null,
				mapping => InitNewMapping(mapping), ModuleCategory.XML))
			.Get(() => mappingId)
			.Set(v => { mappingId = v; });

			groupBase.AddTextBox("Parameter type").Get(OnGetParameter);
			groupBase.AddComboBox("Parameter", GetParameters(), v => v.DisplayMember)
			.Get(() => MappingVariable)
			.Set(v => { MappingVariable = v; });
		}

		private string OnGetParameter() {
			DataType? type = this.GetParameterDataType();
			if (!type.HasValue)
				return "(none)";
			return type.Value.ToString();
		}

		private IEnumerable<Variable> GetParameters() {
			DataType? type = this.GetParameterDataType();
			if (type.HasValue)
				return this.Element.ScopeVariables.Where(var => var.DataType.CanBeUsedAs(type.Value));
			else
				return Enumerable.Empty<Variable>();
		}

		/// <summary>
		/// Returns null when the mapping id does not resolve or the mapping has no parameter; the
		/// type is read only from a resolved mapping.
		/// </summary>
		private DataType? GetParameterDataType() {
			bool hasParameter = false;
			DataType type = DataType.Unknown;
			var mapping = this.MappingId.ApplyResolve(this.Element);
			if (mapping != null) {
				hasParameter = mapping.HasParameter;
				type = mapping.ParameterDataType;
			}
			if (!hasParameter)
				return null;
			return type;
		}

		bool InitNewMapping(ExportMapping mapping) {
            // The operation is fetched through the delegate now, not in the constructor, so it
            // reflects the caller's current state; the new mapping is then always accepted.
            InitNewMapping(mapping, getOperation(), parameterName, isHeader);
            return true;
        }

        private static void InitNewMapping(ExportMapping mapping, OperationInfo operation, XmlQualifiedName parameterName, bool header)
        {
            // A null operation leaves the web service id null and the names empty; otherwise the
            // id comes from three containers above the operation.
            mapping.ImportedWebServiceId = (operation == null ? null : operation.Container.Container.Container.Identifier);
            mapping.ServiceName = (operation == null ? "" : operation.Container.Name);
            mapping.OperationName = (operation == null ? "" : operation.Name);
            mapping.ParameterName = parameterName + ""; //set the parameter element as the top element. returns "" for empty XmlQualifiedName
            mapping.IsHeader = header;

            CreateElementsFromParameter(mapping, parameterName, header);
        }

        private static void CreateElementsFromParameter(ExportMapping mapping, XmlQualifiedName parameterName, bool isHeader)
        {
            var importedWebService = mapping.ImportedWebServiceId.ApplyResolve(mapping);
            // Without a resolvable web service, the mapping gets no generated root element.
            if (importedWebService == null)
                return;

            Element element;
            // An empty parameter name maps the operation's whole request or header element. A
            // named parameter is used only if it is an object type; otherwise the mapping keeps no
            // root element.
            if (parameterName.IsEmpty)
            {
                var operation = importedWebService.FindOperation(mapping.ServiceName, mapping.OperationName);
                element = operation.GetRequestElement(isHeader);
            }
            else
            {
                ComplexParameterInfo paramInfo = importedWebService.FindComplexParameter(mapping.ServiceName, mapping.OperationName, parameterName, XmlQualifiedName.Empty, isHeader);
                if (!paramInfo.Element.IsObjectType)
                    return;
                element = paramInfo.Element;
            }

            var vm = new SchemaNodeViewModel(element);

            var mappingElement = new ExportMappingGenerator().CreateMappingElement(vm, null, mapping);
            mapping.RootElement = (ExportMappingObjectElement)mappingElement;
        }
	}
}
