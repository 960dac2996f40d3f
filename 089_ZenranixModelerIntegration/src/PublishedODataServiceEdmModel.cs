/*
 * Assembles the EDM model for a published service. The container is added first; then each
 * resource adds an entity type and an entity set; then navigation properties from the association
 * pairs are attached to those types and bound between sets. All collected annotations are added
 * last, inline. The order matters because navigation properties look up the types and sets created
 * in the first loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.V1;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    internal static class PublishedODataServiceEdmModel
    {
        public static EdmModel CreateEdmModel(this PublishedODataServiceMetadata metadata)
        {
            EdmModel model = new EdmModel(true);
            // The alias lets IsAttribute annotations serialize under the Zenranix prefix.
            model.SetNamespaceAlias(IsAttributeAnnotation.NamespaceName, "Zenranix");


            Annotated<EdmEntityContainer> entityContainer = metadata.CreateEntityContainer();
            model.AddElement(entityContainer.Value);

            // Each entity type is kept paired with its resource so navigation targets can later be
            // found by entity identifier.
            var entityTypes = new List<(ResourceEntitySet, IEdmEntityType)>();
            List<IEdmVocabularyAnnotation> annotations = new List<IEdmVocabularyAnnotation>(entityContainer.Annotations);
            var entitySets = new List<EdmEntitySet>();

            foreach (ResourceEntitySet resource in metadata.EntitySets)
            {
                Annotated<IEdmEntityType> entityType = resource.CreateEdmEntityType();
                entityTypes.Add((resource, entityType.Value));
                annotations.AddRange(entityType.Annotations);

                model.AddElement(entityType.Value);

                Annotated<EdmEntitySet> entitySet = resource.CreateEdmEntitySet(entityContainer.Value, entityType.Value);
                entitySets.Add(entitySet.Value);
                annotations.AddRange(entitySet.Annotations);

                entityContainer.Value.AddElement(entitySet.Value);
            }

            foreach (DataAssociationNavigationPropertyPair navigationPropertyPair in metadata.NavigationPropertyPairs)
            {
                foreach (Annotated<IEdmNavigationProperty> item in
                    navigationPropertyPair.CreateNavigationProperties(
                        entityId => entityTypes.FirstOrDefault(r => r.Item1.EntityId == entityId).Item2))
                {
                    // First throws when no set has the given entity type.
                    AddNavigationProperty(item.Value, set => entitySets.First(setItem => setItem.EntityType() == set));
                    annotations.AddRange(item.Annotations);
                }
            }

            // Annotations are added only after every element they target has been created.
            annotations.ForEach(annotation => AddVocabularyAnnotation(model, annotation));

            // The custom IsAttribute term is declared in the model so annotations using it resolve
            // against the Zenranix alias.
            model.AddElement(IsAttributeAnnotation.Term);

            return model;
        }

        /// <summary>
        /// Adds the property to its declaring type, then binds it from the set of that type to the
        /// set of the target type. For a partner pair this runs once per side, so each direction
        /// gets its own binding.
        /// </summary>
        private static void AddNavigationProperty(
            IEdmNavigationProperty navigationProperty,
            Func<IEdmEntityType, EdmEntitySet> getEntitySet)
        {
            var declaringType = (EdmEntityType)navigationProperty.DeclaringType;

            declaringType.AddProperty(navigationProperty);

            EdmEntitySet fromSet = getEntitySet(declaringType);
            EdmEntitySet toSet = getEntitySet(navigationProperty.ToEntityType());
            fromSet.AddNavigationTarget(navigationProperty, toSet);
        }

        private static void AddVocabularyAnnotation(EdmModel model, IEdmVocabularyAnnotation annotation)
        {
            // Inline placement writes each annotation inside the element it annotates.
            annotation.SetSerializationLocation(model, EdmVocabularyAnnotationSerializationLocation.Inline);
            model.AddVocabularyAnnotation(annotation);
        }
    }
}
