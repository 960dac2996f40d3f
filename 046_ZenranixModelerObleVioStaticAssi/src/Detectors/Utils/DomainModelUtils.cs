/*
 * Domain model queries shared by the static analysis detectors. Both calculated-attribute searches
 * first collect every calculated attribute of the user modules. They then match those attributes
 * against the project's usages, leaving out usages whose origin is a member access. One search
 * keeps the attributes that have no such usage; the other keeps the usages on pages nested in list
 * views, data views or data grids. FindNonIndexedAttributes and GetAssociationsWithKindsOf read
 * entities directly and return lazy sequences.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils
{
    internal static class DomainModelUtils
    {
        public const string SYSTEM_USER = "System.User";
        public const string SYSTEM_SESSION = "System.Session";

        public static CalculatedAttributesResult FindCalculatedAttributes(StaticCodeAnalysisContext context)
        {
            var usageIds = getFilteredUsages(context)
                .Select(u => u.Identifier)
                .ToSet();

            var (calculatedAttrs, calculatedAttrIds) = getCalculatedAttributesAndIds(context);

            // The filter is deferred, so it is evaluated against the usage id set each time the
            // result is enumerated.
            var unusedCalculatedAttrIds = calculatedAttrIds
                .Where(a => !usageIds.Contains(a));
            return new CalculatedAttributesResult(unusedCalculatedAttrIds, calculatedAttrs);
        }

        private static IEnumerable<Usage> getFilteredUsages(StaticCodeAnalysisContext context)
        {
            return context.Usages.GetAllUsages()
                .Where(u => !(u.Origin is MemberAccess));
        }

        private static (List<IAttr>, IEnumerable<AttributeIdentifier>) getCalculatedAttributesAndIds(StaticCodeAnalysisContext context)
        {
            // Only user modules are scanned; the list is materialised so callers can enumerate
            // it repeatedly.
            var calculatedAttrs = context.Project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities.SelectMany(e => e.Attributes.Where(a => a.IsCalculated)))
                .ToList();
            var calculatedAttrIds = calculatedAttrs.Select(a => a.Identifier);
            return (calculatedAttrs, calculatedAttrIds);
        }

        public static CalculatedAttributesUsageResult FindCalculatedAttributesOnPages(StaticCodeAnalysisContext context)
        {
            var (calculatedAttrs, calculatedAttrIds) = getCalculatedAttributesAndIds(context);

            // Keeps usages whose document is a page and whose identifier belongs to a calculated
            // attribute; the query runs only when the result is enumerated.
            var usagesOfCalculatedAttrs = getFilteredUsages(context)
                .Where(u => u.Document is Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page && calculatedAttrIds.ToSet().Contains(u.Identifier));

            var possibleTypes = new HashSet<Type>
            {
                typeof(ListView),
                typeof(DataView),
                typeof(DataGrid)
            };

            // A usage qualifies when its origin, or any object above it in the container chain, is
            // exactly one of these types; subclasses do not match because the check compares
            // GetType().
            return new CalculatedAttributesUsageResult(usagesOfCalculatedAttrs.Where(u => CheckContainerType(u.Origin, possibleTypes)), calculatedAttrs);
        }

        private static bool CheckContainerType(IDocumentObject documentObject, HashSet<Type> types)
        {
            // Walks up one container per call and returns false once the container is null.
            return !(documentObject is null) && (types.Contains(documentObject.GetType()) || CheckContainerType(documentObject.GetUntypedContainer(), types));
        }

        public static IEnumerable<IAttr> FindNonIndexedAttributes(IProject project)
        {
            return project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities
                    .Where(e => e.Persistable)
                    .SelectMany(e =>
                    {
                        // Collects the attributes used by any index of the entity. The remaining
                        // attributes of persistable entities are returned, so an entity without
                        // indexes yields all of its attributes.
                        var indexedAttributes = e.Indexes
                            .SelectMany(i => i.Attributes)
                            .Distinct();

                        return e.Attributes.Where(a => !indexedAttributes.Contains(a));
                    }));
        }

        public static IEnumerable<(IAssociation, AssociatedWithKind)> GetAssociationsWithKindsOf(IEntity entity)
        {
            // Each association yields two pairs, child side first and parent side second, each
            // classified by its entity's full name.
            return entity.GetAssociations()
                .SelectMany(a => GetAssociatedWithKindsOf(a)
                    .Select(k => (a, k)));
        }

        private static IEnumerable<AssociatedWithKind> GetAssociatedWithKindsOf(IAssociation association)
        {
            return new []
            {
                GetAssociatedWithKindsOf(association.ChildEntity?.Identifier),
                GetAssociatedWithKindsOf(association.Parent.Identifier)
            };
        }

        private static AssociatedWithKind GetAssociatedWithKindsOf(EntityIdentifier entityIdentifier)
        {
            // A null identifier, as from a null child entity, compares unequal to both names and
            // falls through to Other.
            var isSystemSession = entityIdentifier?.FullName == SYSTEM_SESSION;
            var isSystemUser = entityIdentifier?.FullName == SYSTEM_USER;
            if (isSystemSession)
                return AssociatedWithKind.SystemSession;
            if (isSystemUser)
                return AssociatedWithKind.SystemUser;
            return AssociatedWithKind.Other;
        }
    }
}
