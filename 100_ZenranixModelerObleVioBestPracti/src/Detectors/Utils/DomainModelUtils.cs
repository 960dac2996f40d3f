/*
 * Static helpers that query the domain models of the modules returned by the context's module
 * provider. One path matches calculated attributes against the usage index, excluding
 * member-access usages. It either finds attributes with no remaining usage or finds those used on
 * pages inside list views, data views or data grids. Other helpers find attributes with no index,
 * classify association ends as the system user, system session or other, and decide whether an
 * attribute type suits indexing.
 */
using Zenranix.Modeler.DomainModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;

#nullable enable
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
    internal static class DomainModelUtils {
        public const string SYSTEM_USER = "System.User";
        public const string SYSTEM_SESSION = "System.Session";
        private const  int DEFAULT_STRING_ATTRIBUTE_LENGTH = 200;

        /// <summary>
        /// Usage ids are gathered into a set once, so each membership test is a hash lookup. The
        /// unused sequence stays lazy and is filtered again on each enumeration. For example, with
        /// calculated A and B and only a usage of A, the result holds B.
        /// </summary>
        public static CalculatedAttributesResult FindCalculatedAttributes(BestPracticeBotContext context) {
            var usages = getFilteredUsages(context);
            var usageIds = usages.Select(u => u.Identifier).ToSet();
            var (calculatedAttrs, calculatedAttrIds) = getCalculatedAttributesAndIds(context);
            var unusedAttrIds = calculatedAttrIds.Where(a => !usageIds.Contains(a));

            return new CalculatedAttributesResult(unusedAttrIds, calculatedAttrs);
        }

        /// <summary>
        /// Dropping MemberAccess origins means an attribute reached only through member access
        /// counts as unused. Such usages are also never reported on pages.
        /// </summary>
        private static IEnumerable<Usage> getFilteredUsages(BestPracticeBotContext context) {
            return context.Usages
                .GetAllUsages()
                .Where(u => u.Origin is not MemberAccess);
        }

        /// <summary>
        /// ToList materializes the attributes, so modules and entities are walked once. The id
        /// sequence is a lazy projection over that list.
        /// </summary>
        private static (List<IAttr> calculatedAttrs, IEnumerable<AttributeIdentifier> calculatedAttrIds) getCalculatedAttributesAndIds(BestPracticeBotContext context) {
            var calculatedAttrs = context.ModuleProvider.GetModules()
                .SelectMany(m => m.DomainModel.Entities)
                .SelectMany(e => e.Attributes)
                .Where(a => a.IsCalculated)
                .ToList();
            var calculatedAttrIds = calculatedAttrs.Select(a => a.Identifier);
            return (calculatedAttrs, calculatedAttrIds);
        }

        /// <summary>
        /// Matches usages against a set of calculated ids. It keeps only usages in Page documents
        /// whose origin, or any container above it, is one of the three widget types. The result
        /// sequence stays lazy.
        /// </summary>
        public static CalculatedAttributesUsageResult FindCalculatedAttributesOnPages(BestPracticeBotContext context) {
            var (calculatedAttrs, calculatedAttrIds) = getCalculatedAttributesAndIds(context);
            var calculatedAttrIdsSet = calculatedAttrIds.ToSet();

            // Matching uses the exact runtime type from GetType(), so a subclass of these widgets
            // does not match.
            var possibleTypes = new HashSet<Type> {
                typeof(ListView),
                typeof(DataView),
                typeof(DataGrid)
            };

            var usagesOfCalculatedAttrs = getFilteredUsages(context)
                .Where(u => u.Document is Page)
                .Where(u => calculatedAttrIdsSet.Contains(u.Identifier))
                .Where(u => CheckContainerType(u.Origin, possibleTypes));

            return new CalculatedAttributesUsageResult(usagesOfCalculatedAttrs, calculatedAttrs);
        }

        /// <summary>
        /// Climbs the untyped container chain recursively. It returns true as soon as an object's
        /// exact type is in the set, and false once the chain reaches null. The recursion depth
        /// equals the nesting depth.
        /// </summary>
        public static bool CheckContainerType(IDocumentObject? documentObject, HashSet<Type> types) =>
            documentObject != null && (types.Contains(documentObject.GetType()) || CheckContainerType(documentObject.GetUntypedContainer(), types));

        /// <summary>
        /// Only entities whose capabilities allow editing indexes are checked. The result is lazy,
        /// so it re-reads the modules on each enumeration.
        /// </summary>
        public static IEnumerable<IAttr> FindNonIndexedAttributes(IBestPracticeBotModuleProvider moduleProvider) {
            var attributes = moduleProvider.GetModules()
                .SelectMany(m =>
                    m.DomainModel.Entities
                        .Where(e => e.Capabilities.CanEditIndexes)
                        .SelectMany(e => e.Attributes.Where(IsMissingIndex)));
            return attributes;
        }

        /// <summary>
        /// An attribute covered by a unique validation rule never counts as missing an index.
        /// Otherwise it is missing one when no index on its entity lists it. For example, an
        /// attribute in a two-attribute index counts as covered.
        /// </summary>
        public static bool IsMissingIndex(IAttr attribute) {
            if (IsAttributeUniquelyConstrained(attribute)) {
                return false;
            }
            return !attribute.Container.Indexes.SelectMany(i => i.Attributes).Distinct().Contains(attribute);
        }
        
        /// <summary>
        /// Looks at the validation rules of the owning entity that target this attribute's
        /// identifier. It is true if any of those rules carries UniqueRuleInfo.
        /// </summary>
        private static bool IsAttributeUniquelyConstrained(IAttr attribute) {
            var validationRules = attribute.Container.ValidationRules.Where(v => v.AttributeId.Equals(attribute.Identifier));
            return validationRules.Any(r => r.RuleInfo is UniqueRuleInfo);
        }

        /// <summary>
        /// Fetches the entity's associations using the flags named below. Each association yields
        /// two pairs: the child end's kind first, then the parent's. For example, an association
        /// with child System.User and another parent yields (a, SystemUser) and (a, Other).
        /// </summary>
        public static IEnumerable<(IAssociation, AssociatedWithKind)> GetAssociationsWithKindsOf(IEntity entity) {
            var memberIsInherited = true;
            var allowedDirection = AssociationDirection.Normal;
            var allowedAssociationType = AllowedAssociationType.All;
            var isAssociatedOnParent = true;
            var isAssociatedOnChild = false;

            var associations = entity.GetAssociations(
                    memberIsInherited,
                    allowedDirection,
                    allowedAssociationType,
                    isAssociatedOnParent,
                    isAssociatedOnChild)
                .SelectMany(a => GetAssociatedWithKindsOf(a).Select(k => (a, k)));
            return associations;
        }
        
        /// <summary>
        /// A missing child entity gives a null identifier, which is classified as Other.
        /// </summary>
        private static IEnumerable<AssociatedWithKind> GetAssociatedWithKindsOf(IAssociation association) =>
            new [] {GetAssociatedWithKindsOf(association.ChildEntity?.Identifier), GetAssociatedWithKindsOf(association.Parent.Identifier)};

        /// <summary>
        /// Full names are compared exactly, so only System.Session and System.User get their own
        /// kinds. Every other name, and null, maps to Other.
        /// </summary>
        private static AssociatedWithKind GetAssociatedWithKindsOf(EntityIdentifier? entityIdentifier) {

            if(entityIdentifier == null) {
                return AssociatedWithKind.Other;
            }

            var isSystemSession = entityIdentifier.FullName == SYSTEM_SESSION;
            var isSystemUser = entityIdentifier.FullName == SYSTEM_USER;

            if (isSystemSession) {
                return AssociatedWithKind.SystemSession;
            }
            
            if (isSystemUser) {
                return AssociatedWithKind.SystemUser;
            }

            return AssociatedWithKind.Other;
        }

        /// <summary>
        /// Date-time, decimal, float and integer attributes qualify outright. Of the other types,
        /// only limited-length strings shorter than 200 qualify. For example, length 199 gives
        /// true, while 200 or unlimited gives false.
        /// </summary>
        public static bool HasAttributeTypeSuitableForIndexing(IAttributeType attributeType) {
            
            var suitableDataTypes = new List<DataType> {
                DataType.DateTime,
                DataType.Decimal,
                DataType.Float,
                DataType.Integer
            };

            var dataType = attributeType.GetDataType();
            if (!suitableDataTypes.Contains(dataType))
            {
                return attributeType is StringAttributeType stringType && IsNotLongString(stringType);
            }
            
            return true;
        }

        private static bool IsNotLongString(StringAttributeType stringType) {
            return !stringType.HasUnlimitedLength && stringType.Length < DEFAULT_STRING_ATTRIBUTE_LENGTH;
        }
    }
}
