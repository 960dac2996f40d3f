/*
 * Holds results shared by the SA006 filters. Each result is computed lazily on first access and
 * then cached for the life of this context, so filters that never ask for it cost nothing. One
 * result is the set of microflows that reference a calculated attribute, or an entity that has
 * one, found by scanning the project's usages. The other lists microflows whose usages all come
 * from call-microflow client actions in user modules.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.WebUI.Forms.Actions;
    using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
    using MoreLinq;

    /// <summary>
    /// A container for the results executed by the SA006 filters.
    /// </summary>
    public class SA006FilterContext
    {
        /// <summary>
        /// An IDs for microflows which has a reference to calculated attribute.
        /// </summary>
        public Lazy<HashSet<IIdentifier>> MicroflowIdsWithCalculatedAttributesReferences { get; }

        /// <summary>
        /// An IDs for microflows which are only used from page buttons.
        /// </summary>
        public Lazy<IEnumerable<IIdentifier>> MicroflowsOnlyUsedFromPageButton { get; }

        public SA006FilterContext(StaticCodeAnalysisContext context)
        {
            // The lambdas capture context, and each scan runs on the first Value read. In the
            // default Lazy mode, concurrent first reads still run a scan only once.
            MicroflowIdsWithCalculatedAttributesReferences = new Lazy<HashSet<IIdentifier>>(() => FindMicroflowIdsWithCalculatedAttributeReferences(context));
            MicroflowsOnlyUsedFromPageButton = new Lazy<IEnumerable<IIdentifier>>(() => GetMicroflowsOnlyUsedFromPageButton(context.Usages));
        }

        private HashSet<IIdentifier> FindMicroflowIdsWithCalculatedAttributeReferences(StaticCodeAnalysisContext context)
        {
            // Keeps the user-module entities, not their attributes, that have at least one
            // calculated attribute.
            var allC2Attributes = context.Project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities.Where(e => e.Attributes.Any(a => a.IsCalculated)))
                .ToArray();

            // Entity ids are kept as well, so a microflow that only references such an entity is
            // included, not just one that reads the attribute.
            var entityIds = allC2Attributes.Select(e => e.Identifier).ToSet();
            var allCalculatedAttributeIds = allC2Attributes.SelectMany(e => e.Attributes.Where(a => a.IsCalculated))
                .Select(a => a.Identifier)
                .ToSet();

            return ScanUsagesToFindMicroflowIds(context.Usages.GetAllUsages(), allCalculatedAttributeIds, entityIds);
        }

        private static HashSet<IIdentifier> ScanUsagesToFindMicroflowIds(IEnumerable<Usage> usages, IEnumerable<AttributeIdentifier> calculatedAttributeIds, IEnumerable<EntityIdentifier> entityIds)
        {
            // The Microflow check here means ExtractMicroflowIdentifier never reaches its throw
            // for these usages. The id collected is that of the using microflow, not of the
            // referenced attribute or entity.
            return usages.Where(u => u.Document is Microflows.Microflow
                                     && (calculatedAttributeIds.Contains(u.Identifier) || entityIds.Contains(u.Identifier)))
                         .Select(ExtractMicroflowIdentifier)
                         .ToSet();
        }

        /// <summary>
        /// Extracts the identifier of the microflow from the given usage.
        /// </summary>
        /// <param name="use">The usage.</param>
        /// <returns>The microflow identifier.</returns>
        /// <exception cref="InvalidOperationException">Usage not a microflow</exception>
        private static IIdentifier ExtractMicroflowIdentifier(Usage use)
        {
            if (use.Document is Microflows.Microflow mf)
            {
                return mf.Identifier;
            }
            throw new InvalidOperationException("Usage not a microflow");
        }

        private IEnumerable<IIdentifier> GetMicroflowsOnlyUsedFromPageButton(IUsages usages)
        {
            // Usages are limited to those that point at a microflow, then split into page-button
            // usages and all others.
            var (usagesFromPageButtons, otherUsages) = usages.GetAllUsages()
                                                             .Where(u => u.Identifier is Microflows.MicroflowIdentifier)
                                                             .Partition(IsPageButtonUsage);

            // Except drops any microflow with even one other usage, and it also removes
            // duplicates. For example, a microflow called by two buttons and by one other place
            // appears on both sides, so it is excluded.
            return GetIdentifiers(usagesFromPageButtons).Except(GetIdentifiers(otherUsages));
        }

        private static IEnumerable<IIdentifier> GetIdentifiers(IEnumerable<Usage> usages)
        {
            return usages.Select(u => u.Identifier).Distinct();
        }

        private static bool IsPageButtonUsage(Usage usage)
        {
            // The origin must be microflow settings held by a call-microflow client action in a
            // user module. The same call from a system or app-store module counts as another
            // usage, and that excludes the microflow.
            return usage.Origin is MicroflowSettings setting
                   && setting.Container is CallMicroflowClientAction
                   && IsUserModule(setting.GetModule());
        }

        private static bool IsUserModule(IModule module)
        {
            // A user module is one that is neither from the app store nor a system module.
            return !module.FromAppStore && !module.IsSystemModule;
        }
    }
}
