/*
 * Export mapping document that maps data onto an XML structure, with a parameter name, a header
 * flag and a null-value option held in undo-aware fields. The microflow parameter types come from
 * the parameter element of the first root mapping element. When ParameterName is empty, the
 * mapping targets the whole request element of an imported web service operation, either header or
 * body. Otherwise it targets a named complex parameter of that operation. Check adds one rule to
 * the base checks: at most one object element may create objects for an entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ExportMappings", "ExportMapping", SdkName = "ExportMappings$ExportMapping")]
    public sealed class ExportMapping : MappingDocument, IExportMapping
    {
        public const string DEFAULT_PARAMETER_NAME = "";
        public const bool DEFAULT_IS_HEADER = false;
        public const NullValueOption DEFAULT_NULL_VALUE_OPTION = NullValueOption.LeaveOutElement;
        private readonly UndoAware<string> _parameterName;
        private readonly UndoAware<bool> _isHeader;
        private readonly UndoAware<NullValueOption> _nullValueOption;
        /// <summary>
        /// Built from the module identifier and Name, the same form as
        /// ExportMappingDocumentType.CreateIdentifier.
        /// </summary>
        public ExportMappingIdentifier Identifier => new ExportMappingIdentifier(this.GetModule().Identifier, Name);

        public bool HasParameter => ParameterMappingElement != null;

        /// <summary>
        /// Only the first root element is consulted; with no root elements this is null, so
        /// HasParameter is false.
        /// </summary>
        private IObjectMappingElement? ParameterMappingElement => RootMappingElements.FirstOrDefault()?.ParameterMappingElement;

        /// <summary>
        /// Traced cases: no parameter or no entity gives [Unknown]. A many-valued parameter with
        /// entity E under an Entity-type root gives [Object(E), List(E)], and under any other root
        /// type just [List(E)]. A single-valued one gives [Object(E)].
        /// </summary>
        public override DataTypesList ParameterDataTypes
        {
            get
            {
                DataTypesList typesList = new DataTypesList();
                var parameter = ParameterMappingElement;
                if (parameter?.EntityId == null)
                {
                    typesList.Add(DataType.Unknown);
                    return typesList;
                }
                if (parameter.GetIsMany())
                {
                    if (RootMappingElements.FirstOrDefault()?.MappingType == MappingType.Entity)
                    {
                        typesList.Add(DataType.Object(parameter.EntityId));
                    }
                    typesList.Add(DataType.List(parameter.EntityId));
                }
                else
                {
                    typesList.Add(DataType.Object(parameter.EntityId));
                }

                return typesList;
            }
        }

        /// <summary>
        /// The setter discards assignments; the entity is always derived from the parameter mapping
        /// element.
        /// </summary>
        public override IEntity ParameterEntity {
            get => ParameterMappingElement?.Entity;
            set {}
        }

        /// <summary>
        /// For example, IsHeader false and ParameterName "Order" give "Body parameter 'Order'".
        /// </summary>
        public string DisplayParameterName => $"{(IsHeader ? "Header" : "Body")} parameter '{ParameterName}'";

        public override bool IsImport => false;

        /// <summary>
        /// True only when some root element has a nillable and optional element, the case in which
        /// the null-value option has an effect.
        /// </summary>
        public bool EnableNullValueOption => RootMappingElements.Any(m => m.HasNillableAndOptional());

        /// <summary>
        /// Same two paths as GetWebServiceRootElement: an empty ParameterName checks the
        /// operation's request element, and otherwise a named complex parameter is looked up.
        /// </summary>
        protected override bool HasValidWebServiceOperation()
        {
            if(string.IsNullOrEmpty(ParameterName))
                return ImportedWebService.FindOperation(ServiceName, OperationName)?.GetRequestElement(IsHeader) != null;
            
            return ImportedWebService.FindComplexParameter(ServiceName, OperationName, ParameterName, IsHeader) != null;
        }

        protected override IElement GetWebServiceRootElement()
        {
            if (ImportedWebService == null)
                return null;
            if(string.IsNullOrEmpty(ParameterName))
                return ImportedWebService.FindOperation(ServiceName, OperationName)?.GetRequestElement(IsHeader);
            var foundParameter = ImportedWebService.FindComplexParameter(ServiceName, OperationName, ParameterName, IsHeader);
            // Only a complex element can serve as the mapping root, so a parameter without an
            // element, or of value type, yields null.
            if (foundParameter?.Element == null || foundParameter.Element.IsValueType)
                return null;
            else
                return foundParameter.Element;
        }

        /// <summary>
        /// Matches whole-request mappings only: the web service, reached three Container steps
        /// above the operation, must match, along with service name, operation name and header
        /// side, and ParameterName must be empty.
        /// </summary>
        public bool CanBeUsedFor(IOperationInfo operationInfo, bool isHeader)
        {
            if ((operationInfo.Container.Container.Container as IIdentifiable)?.Identifier != ImportedWebServiceId)
                return false;
            if (operationInfo.Container.Name != ServiceName)
                return false;
            if (operationInfo.Name != OperationName)
                return false;
            if (isHeader != IsHeader)
                return false;
            if (!string.IsNullOrEmpty(ParameterName))
                return false;

            return true;
        }

        /// <summary>
        /// Matches on web service, service, operation and parameter name; unlike the operation
        /// overload, it does not compare IsHeader.
        /// </summary>
        public bool CanBeUsedFor(IParameterInfo parameterInfo)
        {
            var operationInfo = parameterInfo.OperationInfo;
            var serviceInfo = operationInfo.Container;
            if ((serviceInfo.Container.Container as IIdentifiable)?.Identifier != ImportedWebServiceId)
                return false;
            if (serviceInfo.Name != ServiceName)
                return false;
            if (operationInfo.Name != OperationName)
                return false;
            if (parameterInfo.ParameterName != ParameterName)
                return false;

            return true;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            // Each root element is enumerated element by element; entries that are not object
            // elements with Create handling and an entity become null and are filtered out below.
            var elementsWithParameterOptionMoreThanOnce = RootMappingElements
                .SelectMany(element => element.Select(m =>
                {
                    if (!(m is IObjectMappingElement objectMappingElement) || objectMappingElement.ObjectHandling != ObjectHandlingEnum.Create || objectMappingElement.EntityId == null)
                        return null;
                    return objectMappingElement;
                }))
                .Where(element => element != null).ToArray();

            // The error is attached both to the document and to every offending element.
            if (elementsWithParameterOptionMoreThanOnce.Length > 1)
            {
                problems.AddError(ProblemDescriptions.CE0222__YOU_SHOULD_NOT_USE_OPTION_FROM_PARAMETER_MORE_THAN_ONCE_IN_MAPPING)
                    .At(this)
                    .AtMany(elementsWithParameterOptionMoreThanOnce);
            }
        }

        /// <summary>
        /// Defaults are an empty parameter name, body rather than header, and leaving out elements
        /// for null values.
        /// </summary>
        public ExportMapping([NotNull] IFolder container, string name)
            : base(container, name)
        {
            _parameterName = new UndoAware<string>(this, DEFAULT_PARAMETER_NAME);
            _isHeader = new UndoAware<bool>(this, DEFAULT_IS_HEADER);
            _nullValueOption = new UndoAware<NullValueOption>(this, DEFAULT_NULL_VALUE_OPTION);
        }

        [ModelProperty(SdkName = "parameterName")]
        public string ParameterName
        {
            get => _parameterName.Value;
            set => _parameterName.Value = value;
        }

        [ModelProperty("IsHeaderParameter", SdkName = "isHeader")]
        public bool IsHeader
        {
            get => _isHeader.Value;
            set => _isHeader.Value = value;
        }

        [ModelProperty(SdkName = "nullValueOption")]
        public NullValueOption NullValueOption
        {
            get => _nullValueOption.Value;
            set => _nullValueOption.Value = value;
        }

        /// <summary>
        /// No shown code calls this constructor, hence the implicit-use marker; it delegates with
        /// an empty name.
        /// </summary>
        [Zenranix.Common.UsedImplicitly]
        private ExportMapping(IFolder container)
            : this(container, "")
        { }


        public override string GetHelpPageName()
        {
            return "export-mappings";
        }
    }
}
