/*
 * Holds the saved form of one entity attribute chosen as a member of a published parameter or
 * return type. It records usages of the attribute identifier and reports problems with it.
 * Parameter members must be writable, and Boolean attributes must not be optional. IsValid tests
 * whether the attribute still fits a given entity.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Descriptors;
using Zenranix.Modeler.Storage.Persistence;
using Zenranix.Modeler.Projects;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    [ModelClass("WebServices", "DataAttribute")]
    public class DataAttribute : DataMember
    {
        /// <summary>
        /// Persisted through AttributeId; Attribute resolves it again on each read.
        /// </summary>
        AttributeIdentifier attributeId;

        public DataAttribute(IDocumentObject container, AttributeIdentifier attributeId, string elementName, bool isOptional) :
            base(container, elementName, isOptional)
        {
            this.attributeId = attributeId;
        }

        [UsedImplicitly]
        public DataAttribute(IDocumentObject container) :
            this(container, null, "", false)
        {
        }

        /// <summary>
        /// Nests the new member under the given association; the attribute identifier starts
        /// unset.
        /// </summary>
        public DataAttribute(DataAssociation association) :
            this(association, null, "", false)
        {
        }

        [ModelProperty("Attribute", RetentionType.Normal)]
        public AttributeIdentifier AttributeId
        {
            get
            {
                return attributeId;
            }
            set
            {
                attributeId = value;
            }
        }

        public Attr Attribute
        {
            get
            {
                return IdentifierUtil.ApplyResolve(AttributeId, this);
            }
        }

        public override void CollectUsages(Usages usages)
        {
            usages.AddUsage(this, AttributeId, "");
        }

        internal override void Check(Problems problems)
        {
            // Every later rule needs the resolved attribute, so a missing one is reported once and
            // checking stops.
            if (Attribute == null)
            {
                problems.AddError("No attribute selected.");
                return;
            }

            IDocumentObject container = GetParameterOrOperation();
            // Stays "Return type" unless the member sits under a parameter, and is used as the
            // location of the errors below.
            string location = "Return type";
            if (container is PublishedParameter)
            {
                PublishedParameter parameter = ((PublishedParameter)container);
                location = string.Format("Parameter '{0}'", parameter.ParameterId.Name);

                // Only parameter members need a writable attribute; return type members are not
                // checked for this.
                Result writeResult = Attribute.CanWrite();
                if (!writeResult.Successful)
                {
                    problems.AddError("{0} cannot be published as part of a parameter as it {1}.", Description.TypeAndName(Attribute, false, true), writeResult.ErrorMessage).At(this, location);
                }
            }

            // Applies to both parameters and return types; DataAttributeNode rejects the same
            // combination while editing.
            if (Attribute.Type == AttributeType.Boolean && IsOptional)
            {
                problems.AddError("{0} of type Boolean cannot be optional.", Description.TypeAndName(Attribute, false, true)).At(this, location);
            }
        }

        internal override bool IsValid(Entity entity)
        {
            IDocumentObject container = GetParameterOrOperation();
            List<Attr> attributes = entity.GetAttributes(true, true, false);
            // Matches when the entity has the attribute and it is either used under an operation
            // or writable. For example, a read-only attribute stays valid in a return type but not
            // in a parameter.
            return attributes.Any(attribute => attribute.Equals(Attribute) && (container is PublishedOperation || attribute.CanWrite().Successful));
        }
    }
}
