/*
 * Models an import mapping document. Its optional parameter is held as undo-aware DataTypeStorage,
 * and its root mapping elements decide the return type offered to microflow actions.
 * ParameterEntity, ParameterEntityId and ParameterDataType all end in the ParameterType setter,
 * which rejects null and re-parents the new storage to this document. HasParameter and
 * ParameterDataTypes read back from that same storage. IsListReturnType feeds
 * SupportsObjectReturnType, SupportsListReturnType and ReturnType, while the Root* properties read
 * only the first root mapping element.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ImportMappings", "ImportMapping", SdkName = "ImportMappings$ImportMapping")]
    public sealed class ImportMapping : MappingDocument, IImportMapping
    {
        public const bool DEFAULT_USE_SUBTRANSACTIONS_FOR_MICROFLOWS = false;

        /// <summary>
        /// Both values are wrapped in UndoAware with this document as owner; the constructor starts
        /// the parameter as an UnknownType and the flag at its default constant.
        /// </summary>
        readonly UndoAware<DataTypeStorage> _parameterType;
        readonly UndoAware<bool> _useSubtransactionsForMicroflows;

        public ImportMapping(IFolder container, string name)
            : base(container, name)
        {
            _parameterType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
            _useSubtransactionsForMicroflows = new UndoAware<bool>(this, DEFAULT_USE_SUBTRANSACTIONS_FOR_MICROFLOWS);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name, so the same defaults are set up;
        /// the attribute marks it as reached only implicitly.
        /// </summary>
        [UsedImplicitly]
        private ImportMapping(IFolder container)
            : this(container, "") { }

        /// <summary>
        /// Built fresh on each read from the containing module's identifier and the current Name,
        /// so it always reflects the present name.
        /// </summary>
        public ImportMappingIdentifier Identifier { get { return new ImportMappingIdentifier(this.GetModule().Identifier, Name); } }

        [ModelProperty("ParameterType", RetentionType.Stored, SdkName = "parameterType")]
        public DataTypeStorage ParameterType
        {
            get { return _parameterType.Value; }
            set
            {
                // Null is rejected; to clear the parameter, assign an UnknownType instead, as
                // ClearMappingElements and the ParameterEntityId setter do.
                if (value == null)
                    throw new ArgumentNullException("value");

                _parameterType.Value = value;
                // The storage object is re-parented to this mapping after being stored, so storage
                // built with another container ends up owned here.
                value.Container = this;
            }
        }

        public bool HasParameter
        {
            get
            {
                // Depends only on whether the DataType converted from the stored ParameterType
                // reports IsKnown.
                return ParameterDataType.IsKnown;
            }
        }

        /// <summary>
        /// Runtime-retained, unlike the Stored ParameterType; it exposes the parameter type as its
        /// storage string via GetParameterDataTypeRuntime.
        /// </summary>
        [ModelProperty("ParameterDataTypeRuntime", RetentionType.Runtime, SdkName = "parameterDataTypeRuntime")]
        private string ParameterDataTypeRuntime
        {
            get
            {
                return GetParameterDataTypeRuntime();
            }
        }

        public DataType ParameterDataType
        {
            get
            {
                return ParameterType.ToDataType();
            }
            set
            {
                // Converts the DataType back to storage, passing the current storage to
                // DataTypeStorageUtil, and then goes through the ParameterType setter so the null
                // check and re-parenting apply.
                ParameterType = DataTypeStorageUtil.FromDataType(ParameterType, value);
            }
        }

        public override IEntity ParameterEntity
        {
            // Resolved relative to this document from the entity identifier that the parameter
            // data type carries; setting null clears the parameter through ParameterEntityId.
            get { return IdentifierUtil.Resolve(ParameterEntityId, this); }
            set { ParameterEntityId = value == null ? null : value.Identifier; }
        }

        public EntityIdentifier ParameterEntityId
        {
            get { return ParameterDataType.EntityId; }
            set
            {
                // Null maps to UnknownType and anything else to an ObjectType of that entity; for
                // example, setting an entity's identifier gives HasParameter its value from that
                // object type.
                ParameterType = value == null ? new UnknownType(this) : new ObjectType(this, value);
            }
        }

        /// <summary>
        /// The parameter entity under the name the result handling of microflow actions reads.
        /// </summary>
        public EntityIdentifier ParameterId => ParameterEntityId;

        /// <summary>
        /// The root mapping elements under the name the result handling of microflow actions reads.
        /// </summary>
        public IList<IObjectMappingElement> Elements => RootMappingElements;

        public override DataTypesList ParameterDataTypes
        {
            get
            {
                // Returns an empty list when there is no parameter and otherwise a list with the
                // single parameter type, so there is never more than one entry.
                if (!HasParameter)
                {
                    return new DataTypesList();
                }

                return new DataTypesList { ParameterDataType };
            }
        }

        [ModelProperty("UseSubtransactionsForMicroflows", RetentionType.Storage, SdkName = "useSubtransactionsForMicroflows")]
        public bool UseSubtransactionsForMicroflows
        {
            get { return _useSubtransactionsForMicroflows.Value; }
            set { _useSubtransactionsForMicroflows.Value = value; }
        }

        /// <summary>
        /// true for ImportMapping, false for ExportMapping
        /// </summary>
        public override bool IsImport
        {
            get { return true; }
        }

        protected override IElement GetWebServiceRootElement()
        {
            // Returns null when there is no imported web service or no matching operation;
            // otherwise it returns the operation's response body element, which is what an import
            // mapping reads.
            var operation = ImportedWebService?.FindOperation(this.ServiceName, this.OperationName);
            return operation?.ResponseBodyElement;
        }

        public bool IsListReturnType
        {
            get
            {
                // A list return needs exactly one root mapping element, so zero or several roots
                // give false.
                if (RootMappingElements.Count != 1)
                    return false;

                var rootMappingElement = RootMappingElements[0];
                if (rootMappingElement.GetIsMany())
                    return true;

                // When the root is not itself many, it is still a list if the schema element at
                // its path has a multiple-occurring ancestor; a path that resolves to no element
                // gives false.
                var rootElement = GetElement(rootMappingElement.Path);
                return rootElement?.GetMultipleAncestorElement() != null;
            }
        }

        public bool SupportsObjectReturnType
        {
            get
            {
                // if type is entity, then we want to show both returntypes (treated as object) but allow lists to be returned as well
                return MappingType == MappingType.Entity || !IsListReturnType;
            }
        }

        public bool SupportsListReturnType
        {
            get
            {
                // if type is entity, then we want to show both returntypes (treated as list, possibly of 1) but allow objects to be returned as well
                return MappingType == MappingType.Entity || IsListReturnType;
            }
        }

        public string ReturnType
        {
            get
            {
                // Returns "Unknown" when there is not exactly one root or that root has no entity;
                // for example, one root on entity Order gives "Order", or "List of 'Order'" when
                // IsListReturnType holds.
                if (RootMappingElements.Count != 1 || RootMappingElements[0]?.Entity == null)
                {
                    return "Unknown";
                }

                string entityName = RootMappingElements[0].Entity.Name;
                if (!IsListReturnType)
                {
                    return entityName;
                }

                return $"List of '{entityName}'";
            }
        }

        public IEnumerable<ObjectHandlingBackupEnum> AllowedRootObjectHandlingBackupEnums
        {
            // This and the next two Root* properties read the first root mapping element and yield
            // null when there are no roots.
            get { return RootMappingElements.FirstOrDefault()?.GetAllowedObjectHandlingBackupEnums(); }
        }

        public ObjectHandlingEnum? RootObjectHandling
        {
            get { return RootMappingElements.FirstOrDefault()?.ObjectHandling; }
        }

        public ObjectHandlingBackupEnum? RootObjectHandlingBackup
        {
            get { return RootMappingElements.FirstOrDefault()?.ObjectHandlingBackup; }
        }

        public bool RootObjectHandlingBackupAllowOverride
        {
            get
            {
                // Override is allowed only when the first root enables it and the root handling is
                // not Create; with no roots the first operand is already false.
                return (RootMappingElements.FirstOrDefault()?.ObjectHandlingBackupAllowOverride ?? false)
                    && RootObjectHandling != ObjectHandlingEnum.Create;
            }
        }

        public override void ClearMappingElements()
        {
            // Clears the elements through the base first, then resets the parameter to UnknownType
            // so no parameter type is left after clearing.
            base.ClearMappingElements();
            ParameterType = new UnknownType(this);
        }

        string GetParameterDataTypeRuntime()
        {
            // Storage string of the current parameter type, read by the runtime-retained
            // ParameterDataTypeRuntime property.
            return ParameterDataType.ToStorage();
        }

        public override string GetHelpPageName()
        {
            // Fixed help page key for import mappings.
            return "import-mappings";
        }
    }
}
