/*
 * Holds shared, lazily computed lookups for the MXP006 filters, so that each costly project-wide
 * usage scan runs at most once per context. One set holds microflows that touch calculated
 * attributes, or entities that have them. The other holds microflows whose only usages are
 * call-microflow client actions outside grid action buttons. Filters read these through the Lazy
 * properties' Value, so a filter that never asks for a lookup never triggers its scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using MoreLinq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow.MXP006MicroflowConvertibleToNanoflow.Filters
{
    public class MXP006FilterContext
    {
        private readonly BestPracticeBotContext context;
        /// <summary>
        /// A microflow is in this set if it refers to a calculated attribute, or to any entity that
        /// has at least one calculated attribute.
        /// </summary>
        public Lazy<HashSet<IIdentifier>> MicroflowIdsWithCalculatedAttributesReferences { get; }
        /// <summary>
        /// Holds only microflows that have at least one usage; a microflow with no usages at all is
        /// not in this sequence.
        /// </summary>
        public Lazy<IEnumerable<IIdentifier>> MicroflowsOnlyUsedFromPageWithCallMicroflowClientAction { get; }

        public MXP006FilterContext(BestPracticeBotContext context)
        {
            // The lambdas capture the constructor parameter, and the second one reaches
            // this.context through IsUserModule only when Value is read, which happens after the
            // field below has been set.
            MicroflowIdsWithCalculatedAttributesReferences = new Lazy<HashSet<IIdentifier>>(() => FindMicroflowIdsWithCalculatedAttributeReferences(context));
            MicroflowsOnlyUsedFromPageWithCallMicroflowClientAction =
                new Lazy<IEnumerable<IIdentifier>>(() => GetMicroflowsOnlyUsedFromPageWithCallMicroflowClientAction(context.Usages));
            this.context = context;
        }

        /// <summary>
        /// Entities are kept only if they have a calculated attribute, so both id sets come from
        /// the same filtered array.
        /// </summary>
        private HashSet<IIdentifier> FindMicroflowIdsWithCalculatedAttributeReferences(BestPracticeBotContext context)
        {
            var entities = context.ModuleProvider.GetModules().SelectMany(m => m.DomainModel.Entities
                .Where(e => e.Attributes.Any(a => a.IsCalculated))).ToArray();
            var entityIds = entities.Select(e => e.Identifier).ToSet();
            var calculatedAttributeIds = entities.SelectMany(e => e.Attributes.Where(a => a.IsCalculated))
                .Select(a => a.Identifier).ToSet();
            return ScanUsagesToFindMicroflowIds(context.Usages.GetAllUsages(), calculatedAttributeIds, entityIds);
        }

        /// <summary>
        /// Both id sets are matched against every usage, so a microflow that only reads a plain
        /// attribute of such an entity still counts, because the entity id matches.
        /// </summary>
        private static HashSet<IIdentifier> ScanUsagesToFindMicroflowIds(IEnumerable<Usage> usages,
            IEnumerable<AttributeIdentifier> calculatedAttributeIds, IEnumerable<EntityIdentifier> entityIds) => usages
            .Where(u => u.Document is Microflows.Microflow && (calculatedAttributeIds.Contains(u.Identifier) || entityIds.Contains(u.Identifier)))
            .Select(ExtractMicroflowIdentifier).ToSet();

        /// <summary>
        /// The Where in the caller already keeps only microflow documents, so the exception is not
        /// reached on that path.
        /// </summary>
        private static IIdentifier ExtractMicroflowIdentifier(Usage use) =>  (use.Document as Microflows.Microflow)?.Identifier ?? throw new InvalidOperationException("Usage not a microflow");

        /// <summary>
        /// For example, a microflow called from a page button and also from another microflow has
        /// usages on both sides, so Except removes it.
        /// </summary>
        private IEnumerable<IIdentifier> GetMicroflowsOnlyUsedFromPageWithCallMicroflowClientAction(IUsages usages)
        {
            // The first group holds usages whose origin is a CallMicroflowClientAction in a user
            // or module-less setting and not inside a GridActionButton; every other usage of a
            // microflow goes to the second group.
            var (callMicroflowClientActionUsages, usagesNotFromCallMicroflowClientAction) = usages
                .GetAllUsages()
                .Where(u => u.Identifier is Microflows.MicroflowIdentifier)
                .Partition(usage => IsCallMicroflowClientActionUsage(usage) && !IsGridActionButtonUsage(usage));

            return GetIdentifiers(callMicroflowClientActionUsages).Except(GetIdentifiers(usagesNotFromCallMicroflowClientAction));
        }

        private static IEnumerable<IIdentifier> GetIdentifiers(IEnumerable<Usage> usages) =>
            usages.Select(u => u.Identifier).Distinct();

        private bool IsCallMicroflowClientActionUsage(Usage usage)
        {
            var settings = usage.Origin as MicroflowSettings;

            return settings is { Container: CallMicroflowClientAction } && IsUserModule(settings);
        }

        /// <summary>
        /// Settings with no module count as user-module settings.
        /// </summary>
        private bool IsUserModule(MicroflowSettings settings) => settings.GetModule() == null || context.ModuleProvider.IsUserModule(settings.GetModule());

        /// <summary>
        /// Repeats the client-action and user-module checks, then looks up the container chain for
        /// a grid action button.
        /// </summary>
        private bool IsGridActionButtonUsage(Usage usage)
        {
            var settings = usage.Origin as MicroflowSettings;

            return settings is { Container: CallMicroflowClientAction } && IsUserModule(settings) &&
                   settings.Container.FindContaining<GridActionButton>() != null;
        }
    }
}
