using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope.Enums;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents.Scope
{
    /// <summary>
    /// Times a Git operation or action: the started event is sent when the scope opens, the
    /// completed event (with the result and reason) when it is accepted.
    /// </summary>
    public class GitAnalyticsScope : VersionControlAnalyticsScope
    {
        private readonly Func<GitAnalyticsScope, IAnalyticsEvent> startedEvent;
        private readonly Func<GitAnalyticsScope, IAnalyticsEvent> completedEvent;

        public GitAnalyticsScope(IAnalyticsEventManager eventManager, IVersionControlAnalyticScopeContext context,
            Func<GitAnalyticsScope, IAnalyticsEvent> startedEvent, Func<GitAnalyticsScope, IAnalyticsEvent> completedEvent)
            : base(eventManager, context)
        {
            this.startedEvent = startedEvent;
            this.completedEvent = completedEvent;
        }

        public IVersionControlAnalyticScopeContext ScopeContext => Context;

        public ScopeResult ScopeResult => Result;

        public string ScopeReason => Reason;

        public override void Open()
        {
            SendEvent(startedEvent(this));
        }

        protected override void Close()
        {
            SendEvent(completedEvent(this));
            base.Close();
        }
    }

    /// <summary>
    /// A Git action inside an operation; it records the id of the operation scope that was open
    /// when the action started.
    /// </summary>
    public class GitActionAnalyticsScope : GitAnalyticsScope, IVersionControlActionAnalyticsScope
    {
        public GitActionAnalyticsScope(IAnalyticsEventManager eventManager, IVersionControlAnalyticScopeContext context,
            Func<GitAnalyticsScope, IAnalyticsEvent> startedEvent, Func<GitAnalyticsScope, IAnalyticsEvent> completedEvent)
            : base(eventManager, context, startedEvent, completedEvent)
        {
            // Read before the factory pushes this scope's own id.
            OperationId = context.ScopeId;
        }

        public string OperationId { get; }
    }

    /// <summary>
    /// The clone action: besides the requested clone type it records the type actually made,
    /// which differs when a server does not support a partial clone.
    /// </summary>
    public class GitCloneActionAnalyticsScope : GitActionAnalyticsScope
    {
        public GitCloneActionAnalyticsScope(IAnalyticsEventManager eventManager, IVersionControlAnalyticScopeContext context,
            GitVersionControlClient client, GitRepositoryCloneType requestedCloneType)
            : base(eventManager, context,
                scope => new GitActionStartedEvent("GIT_CLONE_STARTED", scope.CorrelationId, ((GitActionAnalyticsScope)scope).OperationId, client, scope.ScopeContext,
                    ("requested_clone_type", requestedCloneType.ToString())),
                scope => new GitActionCompletedEvent("GIT_CLONE_COMPLETED", scope.CorrelationId, scope.ScopeResult, scope.ScopeReason,
                    ("actual_clone_type", ((GitCloneActionAnalyticsScope)scope).ActualCloneType.ToString())))
        {
            ActualCloneType = requestedCloneType;
        }

        public GitRepositoryCloneType ActualCloneType { get; private set; }

        /// <summary>
        /// False means the server did not support the partial clone and a full one was made.
        /// </summary>
        public void AddAdditionalInfo(bool partialCloneSupported)
        {
            if (!partialCloneSupported)
            {
                ActualCloneType = GitRepositoryCloneType.Full;
            }
        }
    }

    /// <summary>
    /// Started event of a Git action that has no event class of its own; extra fields are added
    /// as given.
    /// </summary>
    public class GitActionStartedEvent : ActionStartedEvent
    {
        private readonly string eventType;
        private readonly (string Key, string Value)[] fields;

        public GitActionStartedEvent(string eventType, string correlationId, string operationId, GitVersionControlClient client,
            IVersionControlAnalyticScopeContext context, params (string Key, string Value)[] fields)
            : base(correlationId, operationId, client, context)
        {
            this.eventType = eventType;
            this.fields = fields;
        }

        public override string EventType => eventType;

        protected override void AddFields(IDictionary<string, string> map)
        {
            base.AddFields(map);
            foreach (var field in fields)
            {
                map.Add(field.Key, field.Value);
            }
        }
    }

    /// <summary>
    /// Completed event of a Git action that has no event class of its own.
    /// </summary>
    public class GitActionCompletedEvent : VersionControl.AnalyticsEvents.Scope.Common.ActionCompletedEvent
    {
        private readonly string eventType;
        private readonly (string Key, string Value)[] fields;

        public GitActionCompletedEvent(string eventType, string correlationId, ScopeResult result, string reason,
            params (string Key, string Value)[] fields)
            : base(correlationId, result, reason)
        {
            this.eventType = eventType;
            this.fields = fields;
        }

        public override string EventType => eventType;

        protected override void AddFields(IDictionary<string, string> map)
        {
            foreach (var field in fields)
            {
                map.Add(field.Key, field.Value);
            }
        }
    }

    /// <summary>
    /// Started event of a Git operation that has no event class of its own.
    /// </summary>
    public class GitOperationStartedEvent : VersionControl.AnalyticsEvents.Scope.Common.VersionControlOperationStartedEvent
    {
        private readonly string eventType;
        private readonly (string Key, string Value)[] fields;

        public GitOperationStartedEvent(string eventType, string correlationId, IVersionControlAnalyticScopeContext context,
            params (string Key, string Value)[] fields)
            : base(correlationId, context)
        {
            this.eventType = eventType;
            this.fields = fields;
        }

        public override string EventType => eventType;

        protected override void AddFields(IDictionary<string, string> map)
        {
            base.AddFields(map);
            foreach (var field in fields)
            {
                map.Add(field.Key, field.Value);
            }
        }
    }

    /// <summary>
    /// Completed event of a Git operation that has no event class of its own.
    /// </summary>
    public class GitOperationCompletedEvent : OperationCompletedEvent
    {
        private readonly string eventType;

        public GitOperationCompletedEvent(string eventType, string correlationId, ScopeResult result, string reason)
            : base(correlationId, result, reason)
        {
            this.eventType = eventType;
        }

        public override string EventType => eventType;
    }
}
