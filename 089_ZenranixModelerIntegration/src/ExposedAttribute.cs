using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration;
using Microsoft.OpenApi.Models;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Single-valued attribute exposed under an exposed entity. PrimitiveType keeps the type the
    /// attribute had when it was last created or refreshed.
    /// </summary>
    [ModelClass("MessageDefinitions", "ExposedAttribute", SdkName = "MessageDefinitions$ExposedAttribute")]
    public sealed class ExposedAttribute : ExposedMember, IHasUsages
    {
        #region Public properties

        #region Private field
        private readonly UndoAware<AttributeIdentifier> _attributeId;
        #endregion Private field

        // No-longer-used constructor, still called from 4.8 migration for now.
        public ExposedAttribute(IDocumentObject container, IAttr attribute)
            : this(container, attribute.Identifier)
        {
            OriginalName = attribute.Name;
            ElementType = ElementType.Value;
            // Stored so that IsConsistent can detect a later change of the attribute's type.
            PrimitiveType = attribute.Type.GetDataType().ToPrimitiveType();
            MinOccurs = 0;
            MaxOccurs = 1;
            Nillable = true;
            OriginalName = DefaultOriginalName;
            ExposedName = DefaultExternalName;
            // Path is set last because it is derived from the names set above.
            Path = CreatePath();
        }

        /// <summary>
        /// Returns the attribute. Can be null.
        /// </summary>
        public IAttr? Attribute => AttributeId.Resolve(this);

        public override bool BelongsToContainer
        {
            get
            {
                // False when either the container entity or the attribute doesn't resolve.
                // Inherited attributes belong through specialization.
                if (ExposedEntityBase is { Entity: not null } && Attribute?.Container is not null)
                {
                    return ExposedEntityBase.Entity.IsSpecializationOf(Attribute.Container);
                }

                return false;
            }
        }

        /// <summary>
        /// The default external name for this exposed item. Default external name depends on the type
        /// of exposed item. Its name might vary after updating exposed messages.
        /// </summary>
        public override string DefaultExternalName => AttributeId.Name;

        /// <summary>
        /// The default external item name. This one is to be used when the attribute inside a OData collection. In
        /// that case the item name must be set and defaults to the exposed name.
        /// </summary>
        public override string DefaultExternalItemName => null;

        public override string DefaultOriginalName => AttributeId.Name;

        public override JSchema JSchema(JsonSchemaVersion version) => this.GenerateJSchema(version);
        public override OpenApiSchema OpenApiSchema => OpenApiSchemaBuilder.AttributeSchema(this);

        #region Overrides of ExposedMember

        /// <summary>
        /// Checks if this exposed attribute element is correct according to the attribute it
        /// references. See IExposedMember.IsConsistent for more information.
        /// </summary>
        public override bool IsConsistent(IList<ProblemDescription> messages = null)
        {
            // Existence is checked first because the later checks need a resolved attribute. Each
            // failure returns at once, so only the first problem is reported.
            if (!ReferenceExists)
            {
                messages?.Add(ProblemDescriptions.CE6561__ATTRIBUTE_NO_LONGER_EXISTS(OriginalName));
                return false;
            }
            if (!BelongsToContainer)
            {
                //Domain:
                // CE0229 Consistency error: Entity '{0}' no longer inherits attribute '{1}'
                messages?.Add(ProblemDescriptions.CE6562__ENTITY_NO_LONGER_INHERITS_ATTRIBUTE(ExposedEntityBase.EntityId.FullName, AttributeId.Name));
                return false;
            }

            if (AttributeId.Name != OriginalName)
            {
                //Domain:
                //CE0230 Consistency error: Attribute '{0}' has previously been called '{1}'
                messages?.Add(ProblemDescriptions.CE6563__ATTRIBUTE_WAS_PREVIOUSLY_CALLED(AttributeId.FullName, OriginalName));
                return false;
            }

            // Additional check can only be done when the associated attribute has been resolved.

            if (PrimitiveType != AttributePrimitiveType)
            {
                // Reports the stored, earlier type, not the current one.
                messages?.Add(ProblemDescriptions.CE6564__ATTRIBUTE_WAS_PREVIOUSLY_OF_TYPE(AttributeId.FullName, PrimitiveType.ToString()));
                return false;
            }

            return true;
        }

        public override bool CollectWarnings(IList<ProblemDescription>? messages = null)
        {
            bool result = true;
            // An attribute is a single value, so any item name is only a warning.
            if (string.IsNullOrEmpty(ExposedItemName) == false)
            {
                // CW0009: Name '{0}' is an attribute, so it shouldn't have an external single item name (item = one occurrence).
                messages?.Add(ProblemDescriptions.CE6565__NAME_IS_ATTRIBUTE_SO_SHOULD_NOT_HAVE_EXTERNAL_SINGLE_ITEM_NAME(OriginalName));

                result = false;
            }

            // The example can only be validated against a resolved attribute type. A parse failure
            // is a warning, not a consistency error.
            if (!string.IsNullOrEmpty(Example) && Attribute != null)
            {
                var parseResult = Attribute.Type.ParseJToken(Example);
                if (parseResult.Failed)
                {
                    //Domain:
                    //CE0220 Consistency error: Example of exposed attribute is not valid: {0}. Example is ignored
                    messages?.Add(ProblemDescriptions.CE6566__EXPOSED_ATTRIBUTE_GENERIC_PARSE_ERROR((string)parseResult.ErrorMessage));

                    result = false;
                }
            }

            // Base warnings are collected even when local ones failed.
            var result1 = base.CollectWarnings(messages);

            // & rather than && keeps both results without skipping the base messages.
            return result & result1;
        }

        public override string DisplayName => AttributeId.Name;

        public override bool ReferenceExists => Attribute != null;

        /// <summary>
        /// An unresolved attribute gives Unknown, which then differs from any stored known type in
        /// IsConsistent.
        /// </summary>
        private PrimitiveType AttributePrimitiveType => Attribute?.Type.GetDataType().ToPrimitiveType() ?? PrimitiveType.Unknown;

        public override LegacyElementNode LegacyCreateElementNode(bool isImport)
        {
            // Legacy code only, so we always want the base node type.
            return new LegacyExposedAttributeNode(null, this);
        }

        public override Element CreateElement(IElement container)
        {
            return Attribute != null ? AttributeElementFactory.Create(container, this) : null;
        }

        /// <summary>
        /// If we are searching for a path that points to an attribute and the path matches this one
        /// we should return a reference to the exposed attribute, also when this exposed attribute
        /// references a non existing attribute.
        /// </summary>
        public override ExposedMember FindExposedMember(IElementPath path)
        {
            // Attributes have no children, so only an exact path match can be returned.
            return !Path.Equals(path) ? null : this;
        }

        public override IElementPath GetPath(ContentType contentType)
        {
            // if we take a look at the schema as seen from the outside we need to make sure that
            // we use the external names. In the case of an exposed attribute that is not possible
            // inside the exposed attribute itself, since it does not have any reference to the
            // outside scope. That is why we need to combine it with the parent's path.

            return contentType != ContentType.Xml ? ParentElement.GetPath(contentType).AddStep(Path.LastStep) : Path;
        }

        /// <summary>
        ///  Refresh the exposed member and all children
        /// </summary>
        public override void Refresh()
        {
            // Resets only a name left at its default, and must run before OriginalName is updated.
            if (ExposedName == OriginalName)
            {
                ExposedName = DefaultExternalName;
            }

            OriginalName = DefaultOriginalName;
            //ExposedItemName doesn't apply for this exposed member, so no need to update it here

            Path = CreatePath();
            // Re-reading the type makes the type check in IsConsistent pass after a refresh.
            PrimitiveType = AttributePrimitiveType;
        }

        public override bool Compare(IElement otherDataMember)
        {
            // Equality is by attribute identifier only.
            return otherDataMember is ExposedAttribute ea && ea.AttributeId == AttributeId;
        }
        #endregion Overrides of ExposedElement

        /// <exception cref="ArgumentNullException"><paramref name="attributeId"/> is <see langword="null"/>.</exception>
        public ExposedAttribute(IDocumentObject container, [NotNull] AttributeIdentifier attributeId) : base(container)
        {
            if (attributeId is null) throw new ArgumentNullException(nameof(attributeId));

            _attributeId = new UndoAware<AttributeIdentifier>(this, attributeId, false);
        }

        /// <summary>
        /// Constructor for serialization and de-serialization.
        /// </summary>
        [UsedImplicitly]
        private ExposedAttribute(IDocumentObject container) : this(container, AttributeIdentifier.FromString("Dummy.Entity.Attribute"))
        {
        }
        #endregion Public properties

        #region Storage
        /// <summary>
        /// Gets or sets the attribute used by this exposed attribute.
        /// </summary>
        [ModelProperty("Attribute", RetentionType.Weak, SdkName = "attribute")]
        public AttributeIdentifier AttributeId
        {
            get => _attributeId.Value;
            set
            {
                if (value is null) throw new ArgumentNullException(nameof(value));
                _attributeId.Value = value;
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Unlike ExposedAssociation, no base usages are collected here, only the attribute.
            addUsage(this, AttributeId, "Attribute");
        }

        #endregion Storage
    }
}
