/*
 * Links a published operation to one microflow parameter through an identifier, and resolves that
 * parameter again on every access. When it does not resolve, Type falls back to Void. When a
 * resolvable parameter is supplied at construction, the element name, the object element name and
 * the data members are derived from it. SetIsLockedByContract copies the current values into
 * non-persistent ByContract properties and passes the lock down to the members. Check reports
 * stale or invalid state and, while locked, any difference from that snapshot.
 */
namespace Zenranix.Modeler.Integration.WebServices {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.MicroFlows;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Projects;

    [ModelClass("WebServices", "PublishedParameter")]
    public class PublishedParameter : DocumentObject<PublishedOperation>, IHasUsages, IHasCheck {
        /// <summary>
        /// A single list backs both DbMembers, which is stored in the model, and the public Members
        /// view.
        /// </summary>
        private List<DataMember> members;
        private readonly DataType DefaultType = DataType.Void;

        public PublishedParameter(PublishedOperation container, MicroflowParameterIdentifier parameterId)
            : base(container) {
            ParameterId = parameterId;
            members = new List<DataMember>();
            Initialize();
        }

        internal PublishedParameter(PublishedOperation container)
            : this(container, null) {
        }

        /// <summary>
        /// Not persisted, so it is false until SetIsLockedByContract sets it.
        /// </summary>
        [ModelProperty("IsLockedByContract", RetentionType.NonPersistent)]
        bool IsLockedByContract { get; set; }

        [ModelProperty("MicroflowParameter", RetentionType.Member)]
        public MicroflowParameterIdentifier ParameterId { get; private set; }

        public IMicroflowParameter Parameter {
            // Resolved on each read rather than cached, so Type, Check and ToString follow later
            // edits to the microflow.
            get { return ParameterId.ApplyResolve(this); }
        }

        [ModelProperty("MicroflowParameterByContract", RetentionType.NonPersistent)]
        string ParameterByContractJsonString {
            // Stores the contract snapshot in the model as a serialized string and restores it
            // through deserialization.
            get { return SerializationHelper.Serialize(ParameterByContract); }
            set { ParameterByContract = SerializationHelper.Deserialize<MsdMicroflowParameter>(value); }
        }

        public MsdMicroflowParameter ParameterByContract { get; private set; }

        [ModelProperty("ElementName", RetentionType.Member)]
        public string ElementName { get; set; }

        public DataType Type {
            get {
                if (Parameter == null) {
                    return DefaultType;
                }
                return Parameter.Type;
            }
        }

        [ModelProperty("IsOptionalByContract", RetentionType.NonPersistent)]
        bool IsOptionalByContract { get; set; }

        [ModelProperty("IsOptional", RetentionType.Member)]
        public bool IsOptional { get; set; }

        [ModelProperty("ObjectElementNameByContract", RetentionType.NonPersistent)]
        public string ObjectElementNameByContract { get; protected set; }

        [ModelProperty("ObjectElementName", RetentionType.Member)]
        public string ObjectElementName { get; set; }

        [ModelProperty("Members", RetentionType.Member)]
        protected List<DataMember> DbMembers { get { return members; } }

        public List<DataMember> Members { get { return members; } }

        public IEnumerable<DataMember> AllMembers {
            get { return members.SelectMany(member => member.AllMembers); }
        }

        /// <summary>
        /// With no resolvable parameter, ElementName and ObjectElementName stay null and the member
        /// list stays empty.
        /// </summary>
        void Initialize() {
            if (Parameter == null) {
                return;
            }
            UpdateElementName();
            UpdateObjectElementName();
            UpdateMembers();
        }

        void UpdateElementName() {
            ElementName = Parameter.Name;
        }

        void UpdateObjectElementName() {
            // A list of an entity whose EntityId name is "Order" gives "Order"; any non-list gives
            // an empty string, which Check requires.
            ObjectElementName = Type.IsList ? Type.EntityId.Name : string.Empty;
        }

        void UpdateMembers() {
            // The list is cleared first, so a parameter whose type is now primitive ends up with
            // no members at all.
            members.Clear();
            if (!Type.IsObjectOrList) {
                return;
            }
            // True for app services; it is passed to the factory as its last argument.
            var createExisting = this.Container.IsAppService;

            var newMembers = DataMemberFactory.CreateDataMembers(this, Type.Entity, true, createExisting);
            members.AddRange(newMembers);
        }

        public void ClearMembers() {
            members.Clear();
        }

        public void AddMember(DataMember member) {
            members.Add(member);
        }

        public void SetIsLockedByContract(bool isLockedByContract) {
            // Unlocking only clears the flag and passes it to the members; the earlier ByContract
            // snapshot stays in place.
            IsLockedByContract = isLockedByContract;
            if (isLockedByContract) {
                // Locking first resets both names to the microflow-derived defaults, so the
                // snapshot records those defaults rather than names the user entered. This step
                // needs Parameter to resolve.
                UpdateElementName();
                UpdateObjectElementName();
                ParameterByContract = new MsdMicroflowParameter(ElementName, Parameter.Type.ToString(false));
                IsOptionalByContract = IsOptional;
                ObjectElementNameByContract = ObjectElementName;
            }
            foreach (var member in members) {
                member.SetIsLockedByContract(isLockedByContract);
            }
        }

        void IHasUsages.CollectUsages(UsagesInfo usages) {
            usages.AddUsage(this, ParameterId);
        }

        /// <summary>
        /// Returns right after the missing-parameter error, because every later check relies on
        /// Type, and Type would then be Void.
        /// </summary>
        public void Check(Problems problems) {
            var desc = string.Format("Parameter '{0}'", ParameterId.Name);
            var parameter = Parameter;
            if (parameter == null) {
                problems.AddError("{0} does not exist anymore.", desc).At(this, desc);
                return;
            }

            if (Type.IsBoolean && IsOptional) {
                problems.AddError("{0} cannot be optional as it is of type Boolean.", desc).At(this, desc);
            }

            if (Type.IsObjectOrList) {
                if (Type.Entity == null) {
                    problems.AddError("The type of parameter '{0}' is missing or was renamed. This is not allowed in web and app services.", Type).At(this);
                }
            }

            if (Type.IsList) {
                Result result;
                result = VersionedService.CheckWsdlName(String.Format("object of parameter '{0}'", ParameterId.Name), ObjectElementName);
                if (result.Failed) {
                    problems.AddError(result).At(this, desc);
                }
            } else if (ObjectElementName != string.Empty) {
                problems.AddError("Object WSDL name should be empty as the parameter is not of type List.").At(this, desc);
            }

            if (!IsLockedByContract) {
                // Leftover members on a type that is now primitive are reported against both this
                // parameter and the operation's microflow.
                if (!Type.IsObjectOrList && Members.Any()) {
                    problems.AddError("{0} need to be updated because its type has changed to '{1}'.", desc, Type).At(this, desc).At(Container.Microflow);
                }
            }

            // Each contract comparison is against the values captured at lock time: element name,
            // type text without the first formatting option, optionality and object name.
            if (IsLockedByContract) {
                if (this.ElementName != this.ParameterByContract.Name) {
                    problems.AddError("Element name '{0}' was renamed to '{1}', this is not allowed in consumable app services.", ParameterByContract.Name, ElementName).At(this, desc);
                }
                if (Type.ToString(false) != ParameterByContract.Type) {
                    problems.AddError("Parameter '{0}' of type '{1}' was changed to '{2}', this is not allowed in consumable app services.", ParameterByContract.Name, ParameterByContract.Type, Type.ToString(false)).At(this, desc).At(parameter);
                }
                if (this.IsOptional != this.IsOptionalByContract) {
                    problems.AddError("Parameter optionality '{0}' was changed to '{1}', this is not allowed in consumable app services.", IsOptionalByContract, IsOptional).At(this, desc);
                }
                if (this.ObjectElementName != this.ObjectElementNameByContract) {
                    problems.AddError("Entity name '{0}' was renamed to '{1}', this is not allowed in consumable app services.", ObjectElementNameByContract, ObjectElementName).At(this, desc);
                }
            }
        }

        public override string ToString() {
            return Parameter.ToString();
        }
    }
}
