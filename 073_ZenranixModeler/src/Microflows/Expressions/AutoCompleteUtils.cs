/*
 * Builds autocomplete entries for the members of an entity: its attributes and the associations
 * that can be followed from it. The member scopes call it after resolving a variable or an
 * association to an entity. A null entity yields nothing, and because the method is an iterator,
 * the entity is only queried when a caller enumerates the result.
 */
using Zenranix.Modeler.DomainModels;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Expressions {
    internal static class AutoCompleteUtils {
        public static IEnumerable<AutoCompleteOption> ContextObjectOptions(IEntity contextObject) {
            if (contextObject == null) yield break;

            // Attributes whose type is HashedStringAttributeType are never suggested.
            foreach (var attribute in contextObject.GetAttributes(true, true, true).Where(a => !(a.Type is HashedStringAttributeType))) {
                yield return CreateAttributeOption(attribute);
            }
            foreach (var association in contextObject.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.All, true /*Use generalization*/)) {
                yield return CreateAssociationOption(association, contextObject);
            }
        }

        /// <summary>
        /// Attribute options match and insert the bare attribute name and carry its data type for
        /// later comparison.
        /// </summary>
        private static AutoCompleteOption CreateAttributeOption(IAttr attribute) {
            return new AutoCompleteOption {
                TextToInsert = attribute.Name,
                TextToMatch = attribute.Name,
                ReturnType = attribute.Type.GetDataType(),
                OptionType = AutoCompleteOptionType.Attribute
            };
        }

        private static AutoCompleteOption CreateAssociationOption(IAssociation association, IEntity contextObject) {
            // The association name is qualified with the name of its container's container, so a
            // container named "Sales" and an association "Order_Customer" give
            // "Sales.Order_Customer". The return type is computed relative to the entity the path
            // starts from.
            var associationNamePrefix = association.Container.Container.Name + "." + association.Name;

            return new AutoCompleteOption {
                TextToMatch = associationNamePrefix,
                TextToInsert = associationNamePrefix,
                ReturnType = association.GetDataType(contextObject),
                OptionType = AutoCompleteOptionType.Association
            };
        }
    }
}
