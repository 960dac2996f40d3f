/*
 * Base for typed background activities. A subclass supplies Title, Description, its Configure
 * rules and a typed Execute, and this class adapts them to the untyped activity interfaces the
 * engine calls. Configuration is built on first access by running Configure against a fresh
 * builder, then cached until Reconfigure clears it. Scheduling takes the next job's conditions
 * from the configured rule and appends one blocking condition per configured property. Each job
 * therefore waits until every such property is missing or false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities.Config;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.State;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Activities
{
    public abstract class Activity<TArguments> : IActivityHandle, IActivity where TArguments : ActivityArguments
    {
        protected readonly IRootContext rootContext;
        private ActivityConfiguration? configuration;

        protected Activity(IRootContext rootContext)
        {
            this.rootContext = rootContext;
        }

        public abstract string Title { get; }

        public abstract string Description { get; }

        public virtual bool Disabled => false;

        public abstract string ContextSlug { get; }

        public IActivityConfiguration Configuration
        {
            get
            {
                if (configuration != null)
                {
                    return configuration;
                }

                // Configure runs only when no cached configuration exists. A subclass whose rules
                // depend on changing state must call Reconfigure for a rebuild to happen on the
                // next access.
                var builder = new ActivityConfigurationBuilder<TArguments>(GetType(), rootContext);

                Configure(builder);

                configuration = builder.Build();

                return configuration;
            }
        }

        public bool CanSchedule => Configuration.CanSchedule(rootContext);

        protected abstract Task Execute(TArguments arguments, IJobExecutionContext context);

        protected abstract void Configure(IActivityConfigurationBuilder<TArguments> config);

        protected void Reconfigure()
        {
            configuration = null;
        }

        /// <summary>
        /// Arguments of TArguments or of a subclass are forwarded to the typed Execute; anything
        /// else throws InvalidOperationException.
        /// </summary>
        public Task Execute(IActivityArguments arguments, IJobExecutionContext context)
        {
            if (arguments is TArguments args)
            {
                return Execute(args, context);
            }

            throw new InvalidOperationException($"Wrong arguments type {arguments.GetType()} supplied for {this}");
        }

        public bool AcceptArguments(IActivityArguments arguments)
        {
            // The type comparison is exact, so a subclass of TArguments is rejected here even
            // though Execute would accept it.
            return arguments.GetType() == typeof(TArguments);
        }

        public IEnumerable<ICondition> ProduceNextJobConditions(IJob? previousJob)
        {
            // Because this method is an iterator, the missing-rule exception is thrown when the
            // sequence is first enumerated, not when the method is called.
            if (Configuration.SchedulingRule == null)
            {
                throw new System.InvalidOperationException($"Unable to schedule '{GetType()}', there are no scheduling rules available");
            }

            foreach (var cond in Configuration.SchedulingRule.ProduceNextJobConditions(previousJob))
            {
                yield return cond;
            }

            foreach (var cond in MandatoryConditions)
            {
                yield return cond;
            }
        }

        public IEnumerable<ICondition> MandatoryConditions
        {
            get
            {
                foreach (var (propertySelector, message) in Configuration.PropertiesToBlock)
                {
                    yield return new RootContextCondition<bool>(rootContext, propertySelector, (exists, value) => !exists || !value, message);
                }
            }
        }
    }
}
