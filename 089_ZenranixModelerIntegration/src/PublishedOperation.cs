/*
 * Models one operation of a published web service that mirrors a microflow, holding undo-aware
 * copies of its name, image, description, documentation, microflow reference, parameter list,
 * return type and exposed return element name. Setting Microflow, or creating the operation with a
 * name, runs UpdateFromMicroflow. That method first syncs the return type and parameters with the
 * microflow and rebuilds the exposed data-member trees, then copies documentation and names, and
 * returns readable messages about what changed. Check validates the stored state against the
 * current microflow and reports numbered problems. The public constructor sets its initial values
 * inside UndoManager.JustDo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Operation")]
    [SelectableElementAttribute]
    [ModelClassAttribute("WebServices", "PublishedOperationImpl", SdkName="WebServices$PublishedOperation")]
    public sealed class PublishedOperation : PublishedResource<Zenranix.Modeler.Integration.VersionedService>, Zenranix.Modeler.Integration.IPublishedResource, Zenranix.Modeler.Common.IDocumentObject, Zenranix.Modeler.Undo.IUndoManagerProvider, Zenranix.Modeler.Storage.IStorageObject, Zenranix.Modeler.Common.IHelpPageNameProvider, Zenranix.Modeler.Projects.IHasContext, Zenranix.ModelSDK.Structures.IElement, Zenranix.Modeler.Common.ICheckable, Zenranix.Modeler.Common.INamedDocumentObject, Zenranix.Modeler.Utility.INamedObject, Zenranix.Modeler.Common.IHasUsages
    {
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const string DEFAULT_DOCUMENTATION = "";
        /// <summary>
        /// Reset value for EntityExposedName: UpdateReturnElementName falls back to it when there
        /// is no microflow, when the microflow does not return an object or list, or when the
        /// return type has no entity.
        /// </summary>
        public const string DEFAULT_ENTITY_EXPOSED_NAME = "Result";
        public const bool DEFAULT_RETURN_TYPE_IS_OPTIONAL = false;
        public const bool DEFAULT_RETURN_TYPE_IS_NILLABLE = false;
        /// <summary>
        /// Each model property is backed by an UndoAware wrapper bound to this object; the private
        /// constructor creates every wrapper, so the property setters only assign Value.
        /// </summary>
        private readonly UndoAware<string> _name;
        private readonly UndoAware<ImageIdentifier> _imageId;
        private readonly UndoAware<string> _description;
        private readonly UndoAware<string> _documentation;
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        /// <summary>
        /// Published parameters kept in step with the microflow's parameters by
        /// UpdateParameterTypes; Parameters exposes them read-only and ParametersStorage exposes
        /// the list itself as a model property.
        /// </summary>
        private readonly UndoAwareList<IPublishedParameter> parameters;
        private readonly UndoAware<string> _entityExposedName;
        /// <summary>
        /// Held as DataTypeStorage rather than DataType; ReturnType converts in both directions,
        /// and the storage setter makes this operation the storage's container.
        /// </summary>
        private readonly UndoAware<DataTypeStorage> _operationReturnType;
        private readonly UndoAware<bool> _returnTypeIsOptional;
        private readonly UndoAware<bool> _returnTypeIsNillable;
        /// <summary>
        /// Chains to the private constructor so every wrapper exists before the delegate assigns
        /// through it. With no microflow yet, MicroflowId is null, the list is empty and the return
        /// type is Void, so type syncing is skipped, Description and Documentation become empty and
        /// EntityExposedName stays "Result".
        /// </summary>
        public PublishedOperation(Zenranix.Modeler.Integration.VersionedService container, string name) : this(container)
        {
            UndoManager.JustDo(this, delegate()
            {
                this.Name = name;
                this.ImageId = new ImageIdentifier(SystemModule.SystemImages, "Select");
                this.UpdateFromMicroflow();
            });
        }

        /// <summary>
        /// Exposes the inherited DataEntity through IPublishedResource.
        /// </summary>
        IDataEntity IPublishedResource.DataEntity
        {
            get
            {
                return this.DataEntity;
            }
        }

        /// <summary>
        /// The base Container, which is the service that owns this operation.
        /// </summary>
        public Zenranix.Modeler.Integration.VersionedService VersionedService
        {
            get
            {
                return base.Container;
            }
        }

        /// <summary>
        /// Resolved from MicroflowId on every read rather than cached; Check treats a null result
        /// as no microflow selected.
        /// </summary>
        public IMicroflow Microflow
        {
            get
            {
                return IdentifierUtil.Resolve<IMicroflow>(this.MicroflowId, this);
            }

            set
            {
                // A null value stores a null identifier, after which UpdateFromMicroflow sets the
                // return type to Void and removes every parameter.
                Zenranix.Modeler.Microflows.MicroflowIdentifier microflowId = value == null ? null : value.Identifier;
                // Assigning the same identifier returns early, so no resync happens; otherwise the
                // messages from UpdateFromMicroflow are discarded here.
                if (this.MicroflowId == microflowId)
                {
                    return;
                }
                this.MicroflowId = microflowId;
                this.UpdateFromMicroflow();
            }
        }

        /// <summary>
        /// Wrapped with EnumerableUtil.ReadOnly; changes go through AddParameter or the update
        /// methods.
        /// </summary>
        public IList<IPublishedParameter> Parameters
        {
            get
            {
                return EnumerableUtil.ReadOnly(parameters);
            }
        }

        public DataType ReturnType
        {
            get
            {
                return this.OperationReturnTypeStorage.ToDataType();
            }

            set
            {
                // The current storage is passed to DataTypeStorageUtil.FromDataType together with
                // the new type, and the result goes through the storage setter, which rejects
                // null.
                this.OperationReturnTypeStorage = DataTypeStorageUtil.FromDataType(this.OperationReturnTypeStorage, value);
            }
        }

        /// <summary>
        /// Appends with no duplicate or microflow check; the next UpdateParameterTypes removes any
        /// entry whose ParameterId is not among the microflow's parameters.
        /// </summary>
        internal void AddParameter(IPublishedParameter publishedParameter)
        {
            parameters.Add(publishedParameter);
        }
        /// <summary>
        /// Calls made through IHasUsages reach this explicit version, not the public CollectUsages
        /// further down. Here the microflow usage has an empty label, a null argument and a
        /// callback that is true only when the service's HeaderAuthentication is not None.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            addUsage.Invoke(this, ImageId, "Image");
            addUsage.Invoke(this, MicroflowId, "", null, () => VersionedService.HeaderAuthentication != Zenranix.Modeler.Integration.HeaderAuthentication.None);
        }

        /// <summary>
        /// The name error is attached to the container. A missing microflow reports CE0026 and
        /// stops, because the parameter and return checks both dereference Microflow.
        /// </summary>
        public void Check(IProblems problems)
        {
            Result exposedNameCheck = WsdlUtil.CheckExposedName("the operation", Name, "exposed name");
            problems.AddErrorIfFailed(exposedNameCheck).At(Container);
            if (Microflow == null)
            {
                problems.AddError(ProblemDescriptions.CE0026__NO_MICROFLOW_SELECTED).At(Container);
                return;
            }
            this.CheckParameters(problems);
            this.CheckReturnType(problems);
        }

        /// <summary>
        /// Walks the microflow's parameters, not the operation's, so published parameters with no
        /// matching microflow parameter raise nothing here. For example, if the microflow has A and
        /// B and the operation only A, one CE0310 is reported, for B.
        /// </summary>
        private void CheckParameters(IProblems problems)
        {
            foreach (IMicroflowParameter microflowParameter in Microflow.GetParameters())
            {
                // Linear search by equality of the resolved Parameter; when entries are duplicated
                // the first one wins.
                Zenranix.Modeler.Integration.IPublishedParameter publishedParameter = parameters.FirstOrDefault(ps => ps.Parameter != null && ps.Parameter.Equals(microflowParameter));
                if (publishedParameter == null)
                {
                    problems.AddError(ProblemDescriptions.CE0310__PARAMETER_OF_MICROFLOW_NOT_CONTAINED_IN_OPERATION(microflowParameter.Name, Microflow.Name, this.Name)).At(this).At(Microflow);
                    continue;
                }

                // A type mismatch reports CE0311 and skips the entity check for that parameter.
                if (publishedParameter.Parameter != null && !publishedParameter.Type.CanBeUsedAs(this, microflowParameter.Type))
                {
                    problems.AddError(ProblemDescriptions.CE0311__TYPE_OF_PARAMETER_IN_OPERATION_CANNOT_BE_USED_FOR_PARAMETER_TYPE_IN_MICROFLOW(publishedParameter.Type.ToString(), this.Name, microflowParameter.Type.ToString(), this.Microflow.Name)).At(this).At(Microflow);
                    continue;
                }

                // The entity comes from the microflow parameter's type. When it is not an object
                // or list, has no EntityId, or does not resolve, the check counts as passed.
                var publishedParameterType = microflowParameter.Type;
                IEntity entity = publishedParameterType.IsObjectOrList && publishedParameterType.EntityId != null ? IdentifierUtil.Resolve<IEntity>(publishedParameterType.EntityId, this) : null;
                Result canCreateResult = (entity == null) ? Result.Success() : entity.Capabilities.CanCreate;
                if (canCreateResult.Failed)
                {
                    problems.AddError(ProblemDescriptions.CE6703__MICROFLOW_PARAMETER_CANNOT_BE_IN_PUBLISH_OPERATION(microflowParameter.Name, canCreateResult.ErrorMessage)).At(Microflow).At(this);
                }
            }
        }

        /// <summary>
        /// An unresolvable entity reports CE0314 and stops. CE0315 flags a non-object return type
        /// whose DataEntity still has children, for example ones left from an earlier object return
        /// type, and does not stop. The microflow's return type must then be usable as the
        /// operation's return type.
        /// </summary>
        private void CheckReturnType(IProblems problems)
        {
            if (this.ReturnType.IsObjectOrList && IdentifierUtil.Resolve<IEntity>(this.ReturnType.EntityId, this) == null)
            {
                problems.AddError(ProblemDescriptions.CE0314__RETURN_TYPE_IN_OPERATION_REFERS_TO_ENTITY_THAT_DOES_NOT_EXIST_IN_DOMAIN_MODEL(this.ReturnType.ToString(), this.Name)).At(this).At(this.Microflow);
                return;
            }

            if (!this.ReturnType.IsObjectOrList && this.DataEntity.ChildMembers.Any())
            {
                problems.AddError(ProblemDescriptions.CE0315__RETURN_TYPE_IN_OPERATION_NEED_TO_BE_UPDATED_BECAUSE_ITS_TYPE_HAS_CHANGED_TO(this.ReturnType.ToString(), this.Name, this.Name)).At(this).At(Microflow);
            }

            if (!Microflow.ReturnType.CanBeUsedAs(this, this.ReturnType))
            {
                problems.AddError(ProblemDescriptions.CE3569__RETURN_TYPE_MICROFLOW_CANNOT_USED_RETURN_TYPE_OPERATION(this.Microflow.ReturnType.ToString(), this.Microflow.Name, this.ReturnType.ToString(), this.Name)).At(this).At(this.Microflow);
                return;
            }
        }

        /// <summary>
        /// Types are updated first so that UpdateReturnElementName reads the refreshed
        /// ReturnType.EntityId; only the type step adds messages.
        /// </summary>
        public IList<string> UpdateFromMicroflow()
        {
            IList<string> messages = this.UpdateDataTypes();
            this.UpdateNamesAndDocumentation();
            return messages;
        }

        public IList<string> UpdateDataTypes()
        {
            IList<string> messages = new List<string>();
            UpdateDataTypes(messages);
            // Runs even when the type sync returned early, so the data-member trees are always
            // refreshed.
            this.RefreshDataMembers(messages);
            return messages;
        }

        private void UpdateDataTypes(IList<string> messages)
        {
            // Nothing to sync: no microflow reference, no parameters and a Void return type, as on
            // a freshly created operation.
            if (this.MicroflowId == null && !parameters.Any() && this.ReturnType == DataType.Void)
            {
                return;
            }

            UpdateReturnType(messages);
            UpdateParameterTypes(messages);
        }

        private void UpdateNamesAndDocumentation()
        {
            if (this.Microflow == null)
            {
                this.Description = string.Empty;
                this.Documentation = string.Empty;
            }
            else
            {
                // Description and Documentation both take the microflow's Documentation, and both
                // are cleared when there is no microflow.
                this.Description = this.Microflow.Documentation;
                this.Documentation = this.Microflow.Documentation;
            }
            UpdateReturnElementName();

            foreach (var parameter in this.Parameters)
            {
                parameter.UpdateNames();
            }
        }

        /// <summary>
        /// For example, a microflow returning a list of entity X sets the name to X's identifier
        /// name, while a Boolean return keeps "Result".
        /// </summary>
        private void UpdateReturnElementName()
        {
            this.EntityExposedName = DEFAULT_ENTITY_EXPOSED_NAME;

            if (this.Microflow != null)
            {
                if (this.Microflow.ReturnType.IsObjectOrList)
                {
                    if (this.ReturnType.EntityId != null)
                    {
                        this.EntityExposedName = this.ReturnType.EntityId.Name;
                    }
                }
            }
        }

        private void RefreshDataMembers(IList<string> messages)
        {
            // The return entity is refreshed before the parameters, and the messages follow that
            // order.
            this.RefreshReturnEntity(messages);
            foreach (var parameter in this.Parameters)
            {
                this.RefreshParameterEntity(parameter, messages);
            }
        }

        private void RefreshReturnEntity(IList<string> messages)
        {
            // A fresh tree is built for each refresh. When its factory reports messages, a blank
            // separator line goes in first if earlier messages exist. For example, one type-change
            // message followed by two factory messages gives five entries: the change, a blank,
            // the header and the two messages.
            DataEntityNode node = this.GetDataEntityNode();
            node.RefreshDataMember();
            if (node.Factory.Messages.Any())
            {
                if (messages.Any())
                {
                    messages.Add(string.Empty);
                }
                messages.Add($"Return type '{this.ReturnType}': exposed attributes and associations have been updated.");
                messages.AddRange(node.Factory.Messages);
            }
        }

        private void RefreshParameterEntity(IPublishedParameter parameter, IList<string> messages)
        {
            // Same pattern as RefreshReturnEntity, with a header naming the parameter and its
            // type.
            DataEntityNode node = parameter.GetDataEntityNode();
            node.RefreshDataMember();
            if (node.Factory.Messages.Any())
            {
                if (messages.Any())
                {
                    messages.Add(string.Empty);
                }
                messages.Add($"Parameter '{parameter.Parameter.Name}' with type '{parameter.Type}': exposed attributes and associations have been updated.");
                messages.AddRange(node.Factory.Messages);
            }
        }

        private void CreateNewDataMembers()
        {
            // Cleared first, so a non-object return type leaves an empty tree and CheckReturnType
            // raises no CE0315.
            DataEntity.EntityId = null;
            DataEntity.ChildMembers.Clear();

            if (!this.ReturnType.IsObjectOrList)
            {
                return;
            }

            // For an object or list, the tree is rebuilt from the new entity, its children are
            // checked, and then its data members are refreshed.
            this.DataEntity.EntityId = this.ReturnType.EntityId;
            DataEntityNode node = this.GetDataEntityNode();
            node.CheckChildren();
            node.RefreshDataMember();
        }

        private void UpdateReturnType(IList<string> messages)
        {
            // Changes are detected by comparing the text form before and after. Going from Void to
            // an object type rebuilds the data members and records a message; reassigning an equal
            // type keeps the existing members.
            string returnTypeName = this.ReturnType.ToString();
            this.ReturnType = this.Microflow != null ? DataType.FromDataType(this.Microflow.ReturnType) : DataType.Void;
            if (returnTypeName != this.ReturnType.ToString())
            {
                this.CreateNewDataMembers();
                messages.Add($"Return type has been changed from '{returnTypeName}' to '{this.ReturnType}'.");
            }
        }

        private void UpdateParameterTypes(IList<string> messages)
        {
            var microflowParameterIdentifiers = new List<MicroflowParameterIdentifier>();
            if (this.Microflow != null)
            {
                // Stays empty when there is no microflow, so every published parameter is then
                // removed below.
                microflowParameterIdentifiers = this.Microflow.GetParameters().Select(p => (MicroflowParameterIdentifier)p.Identifier).ToList();
            }

            // remove parameters which are not "in" the microflow anymore
            if (parameters.RemoveAll(p => p == null) > 0)
            {
                messages.Add("Removed one or more parameters because they do not exist in the microflow anymore.");
            }

            // Stale parameters are gathered and removed after the loop, so the list is not changed
            // while it is being enumerated.
            var removedParameters = new List<IPublishedParameter>();
            foreach (var parameter in parameters)
            {
                if (!microflowParameterIdentifiers.Contains(parameter.ParameterId))
                {
                    messages.Add($"Removed parameter '{parameter}' because it does not exist in the microflow anymore.");
                    removedParameters.Add(parameter);
                }
            }
            parameters.RemoveMany(removedParameters);

            // add parameters which are not yet in the published operation
            foreach (MicroflowParameterIdentifier identifier in microflowParameterIdentifiers.Where(identifier => parameters.All(p => p.ParameterId != identifier)))
            {
                var publishedParameter = new PublishedParameter(this, identifier);
                parameters.Add(publishedParameter);
                messages.Add($"Added parameter '{publishedParameter}' since it has been added to the microflow.");
            }

            // update existing parameters
            foreach (var parameter in parameters)
            {
                parameter.UpdateDataType(messages);
            }
        }

        /// <summary>
        /// Builds a new tree on each call from DataEntity and the service's OptimizedXml, and marks
        /// the root checked; nothing is cached between calls.
        /// </summary>
        public DataEntityNode GetDataEntityNode()
        {
            DataEntityNode node = DataEntityNode.BuildTree(this.DataEntity, this.VersionedService.OptimizedXml);
            node.IsChecked = true;
            return node;
        }

        public bool RefreshExposedNames()
        {
            // Returns whatever DataEntity.RefreshExposedNames reports.
            return this.DataEntity.RefreshExposedNames();
        }

        private PublishedOperation(Zenranix.Modeler.Integration.VersionedService container) : 
                base(container)
        {
            // The initial values match the DEFAULT_ constants, and the return type starts as a
            // VoidType owned by this operation.
            this._name = new UndoAware<string>(this, "", false);
            this._imageId = new UndoAware<ImageIdentifier>(this, null, false);
            this._description = new UndoAware<string>(this, "", false);
            this._documentation = new UndoAware<string>(this, "", false);
            this._microflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
            this.parameters = new UndoAwareList<IPublishedParameter>(this);
            this._entityExposedName = new UndoAware<string>(this, "Result", false);
            this._operationReturnType = new UndoAware<DataTypeStorage>(this, new VoidType(this), false);
            this._returnTypeIsOptional = new UndoAware<bool>(this, false, false);
            this._returnTypeIsNillable = new UndoAware<bool>(this, false, false);
        }

        [ModelPropertyAttribute("Name", RetentionType.Mandatory, SdkName="name")]
        public string Name
        {
            get
            {
                return this._name.Value;
            }

            set
            {
                this._name.Value = value;
            }
        }

        [ModelPropertyAttribute("ImageId", RetentionType.Default, SdkName="image", Optional=true)]
        public ImageIdentifier ImageId
        {
            get
            {
                return this._imageId.Value;
            }

            set
            {
                this._imageId.Value = value;
            }
        }

        [ModelPropertyAttribute("Description", RetentionType.Default, SdkName="description")]
        public string Description
        {
            get
            {
                return this._description.Value;
            }

            set
            {
                this._description.Value = value;
            }
        }

        [ModelPropertyAttribute("Documentation", RetentionType.Mandatory, SdkName="documentation")]
        public string Documentation
        {
            get
            {
                return this._documentation.Value;
            }

            set
            {
                this._documentation.Value = value;
            }
        }

        [ModelPropertyAttribute("Microflow", RetentionType.Mandatory, SdkName="microflow", Optional=true)]
        public MicroflowIdentifier MicroflowId
        {
            get
            {
                return this._microflowId.Value;
            }

            set
            {
                this._microflowId.Value = value;
            }
        }

        [ModelPropertyAttribute("Parameters", RetentionType.Mandatory, SdkName="parameters")]
        private IList<IPublishedParameter> ParametersStorage
        {
            get
            {
                return this.parameters;
            }
        }

        [ModelPropertyAttribute("ReturnElementName", RetentionType.Mandatory, SdkName="entityExposedName")]
        public string EntityExposedName
        {
            get
            {
                return this._entityExposedName.Value;
            }

            set
            {
                this._entityExposedName.Value = value;
            }
        }

        [ModelPropertyAttribute("OperationReturnType", RetentionType.Default, SdkName="operationReturnType")]
        DataTypeStorage OperationReturnTypeStorage
        {
            get
            {
                return this._operationReturnType.Value;
            }

            set
            {
                // Null is rejected before storing; after storing, the storage's Container is set
                // to this operation so it knows its owner.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this._operationReturnType.Value = value;
                value.Container = this;
            }
        }

        [ModelPropertyAttribute("ReturnTypeIsOptional", RetentionType.Mandatory, SdkName="returnTypeIsOptional")]
        public bool ReturnTypeIsOptional
        {
            get
            {
                return this._returnTypeIsOptional.Value;
            }

            set
            {
                this._returnTypeIsOptional.Value = value;
            }
        }

        [ModelPropertyAttribute("ReturnTypeIsNillable", RetentionType.Mandatory, SdkName="returnTypeIsNillable")]
        public bool ReturnTypeIsNillable
        {
            get
            {
                return this._returnTypeIsNillable.Value;
            }

            set
            {
                this._returnTypeIsNillable.Value = value;
            }
        }
        /// <summary>
        /// Unlike the explicit IHasUsages version, this one labels the microflow usage "Microflow"
        /// and passes no condition.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage.Invoke(this, this.ImageId, "Image");
            addUsage.Invoke(this, this.MicroflowId, "Microflow");
        }
    }
}
