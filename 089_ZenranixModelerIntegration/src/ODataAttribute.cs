/*
 * Links one attribute of a consumed OData entity to a domain-model attribute by identifier. The
 * name and identifier are kept in undo-aware fields, the identifier is resolved on each read of
 * Attribute, and a problem is reported when it no longer resolves.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "ODataAttribute", SdkName = "Rest$ODataAttribute")]
    public sealed class ODataAttribute : DocumentObject<ODataEntity>, INamedDocumentObject, IHasUsages
    {
        public IAttr Attribute => AttributeId.Resolve(this);

        public bool IsConsistent(IList<ProblemDescription> messages)
        {
            // A null id counts as consistent; only an id that is set but resolves to nothing
            // fails. CE6561 is added only when a message list is given, otherwise just false is
            // returned.
            if (AttributeId != null && Attribute == null)
            {
                messages?.Add(ProblemDescriptions.CE6561__ATTRIBUTE_NO_LONGER_EXISTS(AttributeId.ToString()));
                return false;
            }

            return true;
        }

        public ODataAttribute(ODataEntity container) : base(container)
        {
            _name = new UndoAware<string>(this, DEFAULT_NAME);
            _attributeId = new UndoAware<AttributeIdentifier>(this);
        }

        [ModelProperty("Name", SdkName = "name")]
        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        [ModelProperty("Attribute", SdkName = "attribute")]
        public AttributeIdentifier AttributeId
        {
            get => _attributeId.Value;
            set
            {
                // The setter refuses null, yet IsConsistent still tolerates a null id.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _attributeId.Value = value;
            }
        }

        public const string DEFAULT_NAME = "";

        private readonly UndoAware<string> _name;
        private readonly UndoAware<AttributeIdentifier> _attributeId;

        public void CollectUsages(AddUsageCallback usages)
        {
            // Registers the attribute identifier as a usage of this object under the label
            // "Attribute".
            usages(this, AttributeId, "Attribute");
        }
    }
}
