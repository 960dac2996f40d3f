/*
 * Immutable holder for an activity's built settings: the start-argument factory, notification
 * flags, scheduling rule, mutually exclusive activity types and the properties that block it. It
 * also decides from the root context whether the activity can be scheduled.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.Background.Activities.Config
{
    public class ActivityConfiguration : IActivityConfiguration
    {
        public ActivityConfiguration(
            Func<IActivityArguments> appOpenedStartArgumentsBuilder,
            bool runSilently,
            bool disablePanicNotification,
            bool forVersionControlAppsOnly,
            ISchedulingRule schedulingRule,
            IList<Type> mutualExclusiveActivityTypes,
            IList<(PropertySelector propertiesToBlock, string message)> propertiesToBlock)
        {
            AppOpenedStartArgumentsBuilder = appOpenedStartArgumentsBuilder;
            RunSilently = runSilently;
            DisablePanicNotification = disablePanicNotification;
            ForVersionControlAppsOnly = forVersionControlAppsOnly;
            SchedulingRule = schedulingRule;
            MutualExclusiveActivityTypes = mutualExclusiveActivityTypes;
            PropertiesToBlock = propertiesToBlock;
        }

        public Func<IActivityArguments> AppOpenedStartArgumentsBuilder { get; }

        public bool RunSilently { get; }

        public bool DisablePanicNotification { get; }

        public bool ForVersionControlAppsOnly { get; }

        public ISchedulingRule SchedulingRule { get; }

        public IList<Type> MutualExclusiveActivityTypes { get; }

        public IList<(PropertySelector propertiesToBlock, string message)> PropertiesToBlock { get; }

        /// <summary>
        /// False when no scheduling rule is configured.
        /// </summary>
        public bool AutoSchedule => SchedulingRule?.AutoSchedule ?? false;

        public bool CanSchedule(IRootContext rootContext)
        {
            // A project instance property must exist first. For version-control-only activities, a
            // version-control system property must also exist. Example: with
            // ForVersionControlAppsOnly true, a project present and no version control, the result
            // is false.
            if (!rootContext.PropertyExists("project.instance"))
            {
                return false;
            }

            return !ForVersionControlAppsOnly || rootContext.PropertyExists("version-control.system");
        }
    }
}
