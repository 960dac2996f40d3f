/*
 * Computes two project-wide sets of microflow identifiers that the MXP006 filters share instead of
 * rescanning usages for each microflow. Each is wrapped in Lazy, so its scan runs only on the
 * first read of Value, and the default Lazy mode lets parallel readers share one result. One set
 * holds microflows that use a calculated attribute of a user-module entity, or such an entity. The
 * other holds microflows whose only usages are call-microflow client actions in user modules
 * outside any grid action button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using MoreLinq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    public class MXP006FilterContext
    {
        public Lazy<HashSet<IIdentifier>> MicroflowIdsWithCalculatedAttributesReferences { get; }
        
        public Lazy<IEnumerable<IIdentifier>> MicroflowsOnlyUsedFromPageButton { get; }

        public MXP006FilterContext(StaticCodeAnalysisContext context)
        {
            // Nothing is computed here; the closures keep the context until the first Value read.
            MicroflowIdsWithCalculatedAttributesReferences = new Lazy<HashSet<IIdentifier>>(() => FindMicroflowIdsWithCalculatedAttributeReferences(context));
            MicroflowsOnlyUsedFromPageButton = new Lazy<IEnumerable<IIdentifier>>(() => GetMicroflowsOnlyUsedFromPageButton(context.Usages));
        }

        private HashSet<IIdentifier> FindMicroflowIdsWithCalculatedAttributeReferences(StaticCodeAnalysisContext context)
        {
            var entities = context.Project.GetModules(ModuleCategory.User).SelectMany(m => m.DomainModel.Entities.Where(e => e.Attributes.Any(a => a.IsCalculated))).ToArray();
            var entityIds = entities.Select(e => e.Identifier).ToSet();
            var calculatedAttributeIds = entities.SelectMany(e => e.Attributes.Where(a => a.IsCalculated)).Select(a => a.Identifier).ToSet();
            return ScanUsagesToFindMicroflowIds(context.Usages.GetAllUsages(), calculatedAttributeIds, entityIds);
        }

        private static HashSet<IIdentifier> ScanUsagesToFindMicroflowIds(IEnumerable<Usage> usages, IEnumerable<AttributeIdentifier> calculatedAttributeIds, IEnumerable<EntityIdentifier> entityIds)
        {
            // A usage counts when its document is a microflow and it refers to a calculated
            // attribute or to one of those entities; many such usages in one microflow give one
            // id.
            return usages.Where(u => u.Document is Microflows.Microflow && 
                                     (calculatedAttributeIds.Contains(u.Identifier) || entityIds.Contains(u.Identifier)))
                .Select(ExtractMicroflowIdentifier).ToSet();
        }

        private static IIdentifier ExtractMicroflowIdentifier(Usage use)
        {
            if(use.Document is Microflows.Microflow microflow)
                return microflow.Identifier;
            else
                throw new InvalidOperationException("Usage not a microflow");
        }

        private IEnumerable<IIdentifier> GetMicroflowsOnlyUsedFromPageButton(IUsages usages)
        {
            // Partition splits the microflow usages in one pass into those matching the predicate
            // and the rest; client-action usages inside a GridActionButton go to the rest, as do
            // all other usages.
            var (fromPageButtons, fromElsewhere) = usages.GetAllUsages()
                .Where(u => u.Identifier is MicroflowIdentifier)
                .Partition(usage => IsPageButtonUsage(usage) && !IsGridActionButtonUsage(usage));
            // Example: microflow A, called from a page button and from another microflow, lands in
            // both groups and Except removes it.
            return GetIdentifiers(fromPageButtons).Except(GetIdentifiers(fromElsewhere));
        }

        private static IEnumerable<IIdentifier> GetIdentifiers(IEnumerable<Usage> usages)
        {
            return usages.Select(u => u.Identifier).Distinct();
        }

        private static bool IsPageButtonUsage(Usage usage)
        {
            return usage.Origin is MicroflowSettings settings 
                   && settings.Container is CallMicroflowClientAction
                   && IsUserModule(settings.GetModule());
        }
        
        private static bool IsGridActionButtonUsage(Usage usage)
        {
            return usage.Origin is MicroflowSettings settings 
                   && settings.Container is CallMicroflowClientAction
                   && IsUserModule(settings.GetModule())
                   && settings.Container.FindContaining<GridActionButton>() != null;
        }

        private static bool IsUserModule(IModule module)
        {
            // A null module counts as user; otherwise, since && binds before ||, it must be
            // neither from the app store nor system-type.
            return module == null || !module.FromAppStore && module.Type != ModuleType.System;
        }
    }
}
