/*
 * Holds the model data for one parameter of a published web service operation: a reference to a
 * microflow parameter, its data type, whether it is optional, its element names and a tree of data
 * members. Validation resolves the microflow parameter reference on each call, so results follow
 * the current referenced parameter. AreMembersValid and Check both stop early when that reference
 * no longer resolves. CollectUsages and Check handle the parameter itself first, then pass the
 * same call to each member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    [ModelClass("WebServices", "PublishedParameter")]
    public class PublishedParameter : DocumentObject<PublishedOperation>
    {
        private MicroflowParameterIdentifier parameterId;

        /// <summary>
        /// Shared by DbMembers and Members, so changes made through either property, AddMember or
        /// ClearMembers are seen by all of them.
        /// </summary>
        private readonly List<DataMember> members;

        public PublishedParameter(PublishedOperation container, MicroflowParameterIdentifier parameterId, DataType dataType, bool isOptional, string elementName, string objectElementName, IEnumerable<DataMember> members)
            : base(container)
        {
            this.parameterId = parameterId;
            DataType = dataType;
            IsOptional = isOptional;
            ElementName = elementName;
            ObjectElementName = objectElementName;
            // The sequence is copied into a new list, so later changes to the caller's collection
            // do not affect this parameter.
            this.members = members.ToList();

            foreach (DataMember member in this.members)
            {
                // Each member is reparented here, so it reports this parameter as its container.
                member.Container = this;
            }
        }

        /// <summary>
        /// Builds a blank parameter: no parameter reference, unknown data type, not optional, empty
        /// element names and no members.
        /// </summary>
        internal PublishedParameter(PublishedOperation container)
            : this(container, null, DataType.Unknown, false, "", "", new List<DataMember>())
        {
        }

        public IEnumerable<DataMember> AllMembers
        {
            get
            {
                // Each top-level member contributes its own AllMembers sequence, concatenated in
                // member order. The query is lazy, so it reflects the list at enumeration time.
                return members.SelectMany(member => member.AllMembers);
            }
        }

        public MicroflowParameter Parameter
        {
            get
            {
                return parameterId.ApplyResolve(this);
            }
        }

        [ModelProperty("MicroflowParameter", RetentionType.Include)]
        public MicroflowParameterIdentifier ParameterId
        {
            get
            {
                return parameterId;
            }
            set
            {
                parameterId = value;
            }
        }

        [ModelProperty("DataType", RetentionType.Include)]
        public DataType DataType
        {
            get;
            set;
        }

        [ModelProperty("IsOptional", RetentionType.Include)]
        public bool IsOptional
        {
            get;
            set;
        }

        [ModelProperty("ElementName", RetentionType.Include)]
        public string ElementName
        {
            get;
            set;
        }

        [ModelProperty("ObjectElementName", RetentionType.Include)]
        public string ObjectElementName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the same list as Members; only this protected property carries the model
        /// property attribute.
        /// </summary>
        [ModelProperty("Members", RetentionType.Include)]
        protected List<DataMember> DbMembers
        {
            get
            {
                return members;
            }
        }

        public List<DataMember> Members
        {
            get
            {
                return members;
            }
        }

        public void ClearMembers()
        {
            members.Clear();
        }

        public void AddMember(DataMember member)
        {
            members.Add(member);
        }

        public bool AreMembersValid()
        {
            MicroflowParameter parameter = ParameterId.Resolve(this);
            if (parameter == null)
            {
                // parameter was deleted
                return true;
            }
            else
            {
                DataType type = parameter.Type;
                if (!type.IsObjectOrList)
                {
                    // A parameter whose type is neither object nor list is valid only with zero
                    // members; an integer parameter with one member returns false.
                    return !members.Any();
                }
                else
                {
                    Zenranix.Modeler.DomainModels.Entity entity = (parameter.Type).Entity;
                    // A type with no entity counts as valid. Otherwise every member must pass
                    // IsValid against the entity, and an empty list passes.
                    return entity == null || members.All(m => m.IsValid(entity));
                }
            }
        }

        internal void CollectUsages(Usages usages)
        {
            // Records the reference to the microflow parameter before the members add their own
            // usages.
            usages.AddUsage(this, ParameterId, "");
            foreach (DataMember member in members)
            {
                member.CollectUsages(usages);
            }
        }

        internal void Check(Problems problems)
        {
            string context = string.Format("Parameter '{0}'", ParameterId.Name);
            MicroflowParameter parameter = ParameterId.Resolve(this);

            if (parameter == null)
            {
                problems.AddError("Parameter {0} does not exist anymore.", context).At(this, context);
                // Returning here means an unresolved parameter reports exactly one error, and its
                // members are not checked.
                return;
            }

            if (parameter.Type.IsBoolean && IsOptional)
            {
                problems.AddError("{0} cannot be optional as it is of type Boolean.", context).At(this, context);
            }

            // Only list parameters use ObjectElementName, and its value must pass the WSDL name
            // check. For any other type the name must be empty.
            if (parameter.Type.IsList)
            {
                Result result = VersionedService.CheckWsdlName(string.Format("object of parameter '{0}'", ParameterId.Name), ObjectElementName);

                if (result.Failed)
                {
                    problems.AddError(result).At(this, context);
                }
            }
            else if (ObjectElementName != "")
            {
                problems.AddError("Object WSDL name should be empty as the parameter is not of type List.").At(this, context);
            }

            foreach (DataMember member in members)
            {
                member.Check(problems);
            }
        }

        public override string ToString()
        {
            // Uses the text of the resolved microflow parameter.
            return Parameter.ToString();
        }
    }
}
