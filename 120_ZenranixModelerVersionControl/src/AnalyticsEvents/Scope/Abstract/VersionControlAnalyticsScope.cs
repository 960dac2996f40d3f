/*
 * Holds the context that version control analytics scopes share, and the base scope that reports
 * outcomes through it. The context fixes repository type, size and main-branch flag at
 * construction and keeps a stack of scope ids whose top is the current id. A scope reports success
 * or failure by mapping a Result onto the success and failure calls of the base AnalyticsScope.
 * When the scope closes, it pops the top id from the shared context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Common;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract
{
    public class VersionControlAnalyticScopeContext : IVersionControlAnalyticScopeContext
    {
        public string RepositoryType { get; }
        public long RepositorySize { get; }
        public bool IsMainBranch { get; }
        /// <summary>
        /// Returns the empty string when no id has been pushed, so reading it never throws.
        /// </summary>
        public string ScopeId { get { return _scopeIds.Count > 0 ? _scopeIds.Peek() : string.Empty; } }

        public void PopScopeId()
        {
            // Stack.Pop throws InvalidOperationException on an empty stack, so each pop needs a
            // matching earlier push.
            _scopeIds.Pop();
        }

        public void PushScopeId(string id)
        {
            _scopeIds.Push(id);
        }

        private readonly Stack<string> _scopeIds = new Stack<string>();

        public VersionControlAnalyticScopeContext(string repositoryType, long repositorySize, bool isMainBranch)
        {
            RepositoryType = repositoryType;
            RepositorySize = repositorySize;
            IsMainBranch = isMainBranch;
        }
    }
    
    public abstract class VersionControlAnalyticsScope : AnalyticsScope, IVersionControlAnalyticsScope
    {
        protected IVersionControlAnalyticScopeContext Context { get; }

        protected VersionControlAnalyticsScope(IAnalyticsEventManager eventManager, IVersionControlAnalyticScopeContext context) : base(eventManager)
        {
            Context = context;
        }

        public void Accept<TValue, TError>(Result<TValue, TError> result) where TError : VersionControlError
        {
            if (result.IsOk)
            {
                AcceptSuccess();
                return;
            }
            // A failed result passes on only its error message.
            AcceptError(result.ErrorValue);
        }

        public void AcceptError<TError>(TError error) where TError : VersionControlError
        {
            AcceptFailure(error.ErrorMessage);
        }

        protected override void Close()
        {
            // Removing the top id means scopes that share one context must close in the reverse
            // order of their pushes.
            Context.PopScopeId();
        }
    }
}
