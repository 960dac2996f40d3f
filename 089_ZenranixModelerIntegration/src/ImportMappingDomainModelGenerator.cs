using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Builds entities, attributes and associations for an import mapping tree, sharing one entity
	/// per named schema type through beenThere.
	/// </summary>
	class ImportMappingDomainModelGenerator : DomainModelGenerator
	{
		public ImportMappingDomainModelGenerator(Element rootElement, IDomainModel domainModel)
			: base(rootElement, domainModel)
		{
		}

		/// <summary>
		/// Produces the entity for the mapping root, fills it recursively and records it as a root
		/// entity.
		/// </summary>
		public void Generate(ImportObjectMappingElement moe, SystemEntityType systemEntityType)
		{
			var emptyEntity = GetEntity(moe, systemEntityType);
            var filledEntity = FillEntity(emptyEntity, moe, systemEntityType);
            rootEntities.Add(filledEntity);
		}

	    private IEntity FillEntity(IEntity newEntity, ImportObjectMappingElement moe, SystemEntityType systemEntityType)
	    {
            // The entity is linked to the element before children are processed so nested elements
            // and later checks can reach it.
            moe.Entity = newEntity;
            AddAttributes(newEntity, moe, systemEntityType);
            AddAssociations(newEntity, moe, systemEntityType);
            return newEntity;
        }

	    /// <summary>
	    /// Maps each value child to an attribute, adding it to the entity only when no attribute of
	    /// that name exists, so a shared schema type reached twice gets no duplicate attributes.
	    /// </summary>
	    private void AddAttributes(IEntity newEntity, ImportObjectMappingElement moe, SystemEntityType systemEntityType)
	    {
            foreach (var child in moe.GetChildren<ImportValueMappingElement>())
            {
                var attr = this.GetAttribute(newEntity, systemEntityType, child);
                if (attr != null)
                {
                    child.Attribute = attr;
                    if (!newEntity.GetAttributes().Any(a => a.Name == attr.Name))
                    {
                        newEntity.AddAttribute((Attr)attr);
                        // Called only for attributes newly added here; reused attributes keep
                        // their current default value.
                        attr.FixDefaultValue();
                    }
                }
            }
        }

	    private IAttr GetAttribute(IEntity newEntity, SystemEntityType systemEntityType, ImportValueMappingElement child)
	    {
	        // An existing attribute with the cleaned XML name is reused, so a second visit to a shared
	        // entity returns the same attribute.
	        var name = NameUtil.ReplaceInvalidChars(child.QualifiedName.Name);
	        var attr = newEntity.GetAttributes().FirstOrDefault(a => a.Name == name);
	        if (attr != null) 
                return attr;
	        // File document and image entities get no generated attributes; a null result leaves
	        // the value element unmapped.
	        if (systemEntityType == SystemEntityType.FileDocument || systemEntityType == SystemEntityType.Image) 
                return null;

	        // New attributes have their names cleaned, so an existing attribute is matched on
	        // the cleaned XML name above.
	        var newAttr = new Attr(newEntity, name, AttributeType.String);
	        newAttr.SetType(child.XmlType);
            var e = rootElement.FindElementByPath(child.Path);
            // Length is copied only from value-type schema elements; otherwise the attribute keeps
            // its default length.
            if (e != null && e.IsValueType)
            {
                newAttr.Length = e.MaxLength;
            }
	        return newAttr;
	    }

	    /// <summary>
	    /// Creates or reuses one association per parent entity and child name, then recurses into
	    /// the child element.
	    /// </summary>
	    private void AddAssociations(IEntity parentEntity, ImportObjectMappingElement moe, SystemEntityType systemEntityType)
	    {
	        var children = moe.GetChildren<ImportObjectMappingElement>();

	        foreach (var child in children)
	        {
				var xsdAssociation = new XsdAssociation(parentEntity, child.QualifiedName);
				IEntity entity;

				// A known parent/name pair reuses the earlier association and its entity, which
				// keeps recursive or repeated schema types from adding further associations.
				if (associations.ContainsKey(xsdAssociation))
					entity = associations[xsdAssociation].Parent;
				else
                {
                	var emptyEntity = GetEntity(child, SystemEntityType.None);
					entity = emptyEntity;

					// When the child's entity came from a shared schema type, the
					// parent-plus-child-name form is used so several links to that type get
					// distinct names.
					string associationName = beenThere.ContainsValue(emptyEntity)
						? emptyEntity.Container.GetUniqueAssociationName(parentEntity.Name + "_" + child.QualifiedName.Name)
						: emptyEntity.Container.GetUniqueAssociationName(emptyEntity.Name,parentEntity.Name);

					var newAssociation = (Association) emptyEntity.AddAssociation(parentEntity, associationName);

					// Both branches set Reference; they differ only in that a single child of a
					// different entity also gets owner Both.
					if (child.IsMany)
						newAssociation.Type = AssociationType.Reference;
					else
					{
						newAssociation.Type = AssociationType.Reference;
						if (emptyEntity != parentEntity)
							newAssociation.Owner = AssociationOwner.Both;
					}

					associations[xsdAssociation] = newAssociation;
				}

				child.Association = associations[xsdAssociation];

				// Recursion fills the child with None, matching how the child entity itself
				// was generated.
				FillEntity(entity, child, SystemEntityType.None);
	        }
	    }


		/// <summary>
		/// Gets an IEntity based on the ImportMappingObject element. First it is check whether an entity for the elements schem type
		/// has already been generated. If so this entity is returned, else a new entity is generated in this function.
		/// </summary>
		/// <param name="moe">The Import mapping object element.</param>
		/// <param name="systemEntityType">Type of the system entity.</param>
		/// <returns>IEntity describing the element</returns>
		private IEntity GetEntity(ImportObjectMappingElement moe, SystemEntityType systemEntityType)
		{
			var name = moe.Name;
			// Without a named schema type the entity name is the element name plus its type name,
			// e.g. "Order" and "Type" give "OrderType".
			if (!string.IsNullOrEmpty(moe.TypeName))
				name += moe.TypeName;
			Element element = rootElement.FindElementByPath(moe.Path);

			var schemaType = element.SchemaType;
			IEntity newEntity;

			// Only named schema types are cached, so anonymous types always get a fresh entity.
			if (!schemaType.XmlQualifiedName.IsEmpty)
			{
				if (beenThere.ContainsKey(schemaType))
				{
					newEntity = beenThere[schemaType];
				}
				else
				{
					newEntity = GenerateEntity(schemaType.XmlQualifiedName.Name, systemEntityType);
					beenThere[schemaType] = newEntity;
				}
			}
			else
			{
				newEntity = GenerateEntity(name, systemEntityType);
			}
			return newEntity;
		}
	}
}
