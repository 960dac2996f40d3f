/*
 * Turns the collected service metadata into an OData EDM model. It builds the entity container and
 * enum types first, then all entity types, and then entity sets, navigation properties and
 * actions. Those later steps look up entity types through a local function that records each type
 * it returns, and only recorded types reach the schema, ahead of the container. The
 * IsAttributeAnnotation term is declared only when some entity type asks for it, and all collected
 * annotations are attached inline at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal static class PublishedODataServiceEdmModel
    {
        public static EdmModel CreateEdmModel(this PublishedODataServiceMetadata metadata)
        {
            EdmModel model = new EdmModel();
            // Gives the IsAttributeAnnotation namespace a short alias in the serialized metadata.
            model.SetNamespaceAlias(IsAttributeAnnotation.NamespaceName, "Zenranix");

            Annotated<EdmEntityContainer> entityContainer = metadata.CreateEntityContainer();

            Dictionary<EnumerationIdentifier, Annotated<EdmEnumType>> enumerations = metadata.Enumerations.ToDictionary(
                p => p.EnumerationId,
                p => p.CreateEdmEnumType());

            Dictionary<EntityIdentifier, Annotated<IEdmEntityType>> entityTypes = new Dictionary<EntityIdentifier, Annotated<IEdmEntityType>>();
            HashSet<IEdmEntityType> usedEntityTypes = new HashSet<IEdmEntityType>();

            // Valid only after the entity-type loop fills the dictionary, and an unknown id throws
            // KeyNotFoundException. Marking the type as used is what keeps it in the output.
            IEdmEntityType GetEntityType(EntityIdentifier entityId)
            {
                var entityType = entityTypes[entityId].Value;
                usedEntityTypes.Add(entityType);
                return entityType;
            }

            IEdmEnumType GetEnumerationType(EnumerationIdentifier enumerationId) => enumerations[enumerationId].Value;

            // The container goes in first, and used entity types are later inserted in front of
            // it.
            List<IEdmSchemaElement> schemaElements = new List<IEdmSchemaElement> { entityContainer.Value };

            List<IEdmVocabularyAnnotation> vocabularyAnnotations = new List<IEdmVocabularyAnnotation>(entityContainer.Annotations);
            List<EdmEntitySet> entitySets = [];

            bool requiresIsAttributeAnnotationTermDeclaration = false;

            foreach (var entityTypeMetadata in metadata.EntityTypes)
            {
                // Enum types already exist, so entity properties can resolve enumeration ids
                // through GetEnumerationType.
                var (entityType, isAttributeAnnotationTermRequired) = entityTypeMetadata.CreateEdmEntityType(GetEnumerationType);

                entityTypes[entityTypeMetadata.EntityId] = entityType;
                // The flags are ORed, so a single entity type needing the term is enough.
                requiresIsAttributeAnnotationTermDeclaration |= isAttributeAnnotationTermRequired;
            }

            foreach (var entitySetMetadata in metadata.EntitySets)
            {
                // Resolving the entity type here marks it used, and the set is added to the
                // container.
                var edmEntitySet = entitySetMetadata.CreateEdmEntitySet(entityContainer.Value, GetEntityType(entitySetMetadata.EntityId));

                entitySets.Add(edmEntitySet.Value);
                vocabularyAnnotations.AddRange(edmEntitySet.Annotations);
                entityContainer.Value.AddElement(edmEntitySet.Value);
            }

            foreach (var navigationPropertyPairMetadata in metadata.NavigationPropertyPairs)
            {
                // GetEntityType is passed in, so any entity type the pair resolves counts as used.
                var navigationProperties = navigationPropertyPairMetadata.CreateNavigationProperties(GetEntityType);

                foreach (Annotated<IEdmNavigationProperty> navigationProperty in navigationProperties)
                {
                    // A navigation target is bound only when both ends have an entity set. The
                    // lookup takes the first set whose entity type matches.
                    AddNavigationProperty(navigationProperty.Value, entityType => entitySets.FirstOrNone(set => set.EntityType() == entityType));
                    vocabularyAnnotations.AddRange(navigationProperty.Annotations);
                }
            }

            foreach (var actionMetadata in metadata.Actions)
            {
                // Each action also gets a same-named action import in the container, and any
                // entity types it resolves count as used.
                var action = AddAction(entityContainer.Value, actionMetadata, GetEntityType);

                vocabularyAnnotations.AddRange(action.Annotations);
                schemaElements.Add(action.Value);
            }

            foreach (var enumeration in enumerations.Values)
            {
                schemaElements.Add(enumeration.Value);
                vocabularyAnnotations.AddRange(enumeration.Annotations);
            }

            // The insert index grows from zero, so used entity types keep their enumeration order
            // and all come before the container, actions and enums. For example, used types A and
            // B give A, B, container, and so on.
            int entityTypeInsertIndex = 0;
            foreach (Annotated<IEdmEntityType> entityType in entityTypes.Values)
            {
                // Unused entity types are left out of the model, and so are their annotations,
                // even though they were built.
                if (usedEntityTypes.Contains(entityType.Value))
                {
                    vocabularyAnnotations.AddRange(entityType.Annotations);
                    schemaElements.Insert(entityTypeInsertIndex, entityType.Value);
                    entityTypeInsertIndex++;
                }
            }

            if (requiresIsAttributeAnnotationTermDeclaration)
            {
                schemaElements.Add(IsAttributeAnnotation.Term);
            }

            schemaElements.ForEach(element => model.AddElement(element));
            vocabularyAnnotations.ForEach(annotation => AddVocabularyAnnotation(model, annotation));

            return model;
        }

        private static void AddNavigationProperty(
            IEdmNavigationProperty navigationProperty, Func<IEdmEntityType, Option<EdmEntitySet>> getEntitySet)
        {
            // The cast needs the declaring type to be a concrete EdmEntityType so the property can
            // be added to it.
            EdmEntityType declaringEntityType = (EdmEntityType)navigationProperty.DeclaringType;
            declaringEntityType.AddProperty(navigationProperty);

            Option<EdmEntitySet> entitySet = getEntitySet(declaringEntityType);
            Option<EdmEntitySet> relatedEntitySet = getEntitySet(navigationProperty.ToEntityType());

            if (entitySet.HasValue && relatedEntitySet.HasValue)
            {
                entitySet.Value.AddNavigationTarget(navigationProperty, relatedEntitySet.Value);
            }
        }

        private static void AddVocabularyAnnotation(EdmModel model, IEdmVocabularyAnnotation annotation)
        {
            // Inline location writes each annotation inside its target element instead of in a
            // separate Annotations block.
            annotation.SetSerializationLocation(model, EdmVocabularyAnnotationSerializationLocation.Inline);
            model.AddVocabularyAnnotation(annotation);
        }

        private static Annotated<EdmAction> AddAction(EdmEntityContainer entityContainer, MetadataAction action, Func<EntityIdentifier, IEdmEntityType> getEntityType)
        {
            Annotated<EdmAction> edmAction = action.CreateEdmAction(getEntityType);
            EdmActionImport actionImport = new EdmActionImport(entityContainer, edmAction.Value.Name, edmAction.Value);
            entityContainer.AddElement(actionImport);

            return edmAction;
        }
    }
}
