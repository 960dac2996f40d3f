/*
 * Condition that never blocks and supplies arguments from a factory delegate.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    internal class ArgumentsCondition : Condition, IArgumentsCondition
    {
        private readonly Func<IActivityArguments> argumentsBuilder;

        public ArgumentsCondition(Func<IActivityArguments> argumentsBuilder)
        {
            this.argumentsBuilder = argumentsBuilder;
        }

        public override string WaitDescription => "Arguments";

        public override bool Release(BackgroundEvent @event, DateTime utcTime)
        {
            return true;
        }

        public bool TryExtractArguments(out IActivityArguments? arguments)
        {
            // The factory runs on every call, so each extraction yields a fresh result. True is
            // returned even if the factory produced null.
            arguments = argumentsBuilder();

            return true;
        }
    }
}
