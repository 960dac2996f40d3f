using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.WebServices.Publish;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.ImportMappings.MappingElements {
	internal class ImportMappingDomainModelGenerator : DomainModelGenerator {

		public ImportMappingDomainModelGenerator(Element rootElement, DomainModel model, ImageIdentifier imageId, bool persistable) : base(rootElement, model, imageId, persistable) {}

		/// <summary>
		/// Tries to generate an entity. If the entity already exists with the same name, returns the existing one.
		/// Otherwise creates a new entity and returns that.
		/// </summary>
		/// <param name="moe">The MappingObjectElement containing the name of this entity.</param>
		public void Generate(MappingObjectElement moe, SystemEntityType systemEntityType) {
			// Add the entity.
			Entity entity = GetEntity(moe, systemEntityType);
			entity = FillEntity(entity, moe, systemEntityType);
			// rootEntities only gets the top entity; child entities are reached through their
			// associations.
			rootEntities.Add(entity);
		}

		private Entity FillEntity(Entity newEntity, MappingObjectElement moe, SystemEntityType systemEntityType) {
			moe.Entity = newEntity;

			AddAttributes(newEntity, moe, systemEntityType);
			AddChildren(newEntity, moe, systemEntityType);
			return newEntity;
		}

		private void AddAttributes(Entity newEntity, MappingObjectElement moe, SystemEntityType systemEntityType) {
			foreach (MappingValueElement child in moe.Children.OfType<MappingValueElement>()) {
				Attr newAttribute = GetAttribute(newEntity, systemEntityType, child);
				if (newAttribute != null) {
					child.Attribute = newAttribute;
					// The list from GetAttributes includes attributes already on the entity, so an
					// attribute is added only once even when several elements share its name.
					if (!newEntity.GetAttributes(true, true, false).Any(attr => attr.Name == newAttribute.Name)) {
						// if this is a derived entity let Zenranix handle it.
						// All required attribute apart form int and float are already created when creating the derived entity
						// The following ensures that this attribute is registered in the attributelist when creating the derived entity
						// but to display it on a forms we need to let core handle it.
							newEntity.AddAttribute(newAttribute);
							newAttribute.FixDefaultValue();
					}
				}
			}
		}

		private Attr GetAttribute(Entity newEntity, SystemEntityType systemEntityType, MappingValueElement child) {
			// An existing attribute with the cleaned element name is reused rather than
			// duplicated, also when a shared entity is filled again.
			string newName = NameUtil.ReplaceInvalidChars(child.QualifiedName.Name, true);
			Attr existingAttr = newEntity.GetAttributes(true, true, false).FirstOrDefault(a => a.Name == newName);
			if (existingAttr != null)
				return existingAttr;

			switch (systemEntityType) {
				case SystemEntityType.None:
				case SystemEntityType.DerivedFromFileDocument:
				case SystemEntityType.DerivedFromImage:
					Attr newAttribute = new Attr(newEntity, newName, AttributeType.String);
					newAttribute.SetType(child.XmlType);

					Element element = rootElement.FindElementByPath(child.Path);
					// Only value-type schema elements carry a maximum length; otherwise the
					// default length stays.
					if (element != null && element.IsValueType)
						newAttribute.Length = element.MaxLength;

					return newAttribute;
			}
			// Other system entity types get no new attributes, so unmatched value elements stay
			// without an Attribute.
			return null;
		}

		private void AddChildren(Entity newEntity, MappingObjectElement moe, SystemEntityType systemEntityType) {
			foreach (MappingObjectElement child in moe.Children.OfType<MappingObjectElement>()) {
				XsdAssociation xsdAssociation = new XsdAssociation(newEntity, child.QualifiedName);
				Entity childEntity;
				// XsdAssociation is the key for the parent entity plus the child element name, so
				// the same child under a reused entity is connected only once.
				if (associations.ContainsKey(xsdAssociation)) {
					// Use the association already generated.
					childEntity = associations[xsdAssociation].Parent;
				} else {
					childEntity = GetEntity(child, SystemEntityType.None);

					// Try to make a name based on the names of both entities.
					string name = beenThere.ContainsValue(childEntity) ? childEntity.Container.UniqueAssociationName(newEntity.Name + "_" + child.QualifiedName.Name, true) : childEntity.Container.UniqueAssociationName(childEntity.Name, newEntity.Name, true);

					// Connect the entities and the association.
					Association association = (Association) childEntity.AddAssociation(newEntity, name);
					if (child.IsMany) {
						// Force a 1..* association, and let the user change to a *..* association if needed.
						association.Type = AssociationType.Reference;
					} else {
						// Force a many to one "master-detail" association in this case, since the child can only have
						// one occurrence (self naming of the element implies that the child belongs to the parent).
						association.Type = AssociationType.Reference;
						// A self-referencing element keeps the default owner; only distinct
						// entities get Both.
						if (childEntity != newEntity)
							association.Owner = AssociationOwner.Both;
					}
					associations[xsdAssociation] = association;
				}

				// For fault proofness we always set the association (the object representation contained a bug causing the association
				// to be null in some cases. This is not supposed to work like that anymore, but this change ensures the fault proofness anyway).
				child.Association = associations[xsdAssociation];

				// Recursion follows the mapping tree, so it ends with the mapping and not with the
				// schema; a reused entity is filled again for each occurrence.
				FillEntity(childEntity, child, SystemEntityType.None);
			}
		}

		/// <summary>
		/// Retrieves or generates the entity for this MappingObjectElement.
		/// </summary>
		/// <param name="moe">The MappingObjectElement.</param>
		/// <param name="systemEntityType">Whether or not this element represents a Zenranix System Entity.</param>
		private Entity GetEntity(MappingObjectElement moe, SystemEntityType systemEntityType) {
			string entityName = moe.Name;
			// If operating in 'set type' mode, then use the schema type as the entity name.
			if (moe.TypeName != "")
				entityName += XmlSchemaUtil.CreateXmlQualifiedName(moe.TypeName).Name;
			
			Entity entity;
			// FindElementByPath is dereferenced without a check, so the path of moe must resolve
			// in the root schema element or this throws.
			SchemaType schemaType = rootElement.FindElementByPath(moe.Path).SchemaType;
			// An empty qualified name marks an anonymous type; those always get a fresh entity
			// named after the element.
			if (!schemaType.XmlQualifiedName.IsEmpty) {
				// Named type elements need to reference the same entity when they are used multiple times.
				if (beenThere.ContainsKey(schemaType))
					entity = beenThere[schemaType];
				else  {
					entity = GenerateEntity(schemaType.XmlQualifiedName.Name, systemEntityType);
					// Keyed by schema type, so every later element of the same named type resolves
					// to this one entity.
					beenThere[schemaType] = entity;
				}
			} else
				entity = GenerateEntity(entityName, systemEntityType);

			return entity;
		}
	}
}
