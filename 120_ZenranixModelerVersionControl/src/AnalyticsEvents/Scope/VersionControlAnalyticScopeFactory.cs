/*
 * Declares the analytics context that version control scopes read, and the factory contract for
 * preparing it and opening scopes. The context interface carries repository type, size,
 * main-branch flag and the current scope id, but exposes only popping. Pushing belongs to the
 * concrete context class. PrepareContext takes the system and checkout directory, plus either a
 * branch or an explicit main-line flag.
 */
using System;
using Zenranix.Modeler.Analytics.Scoped;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope;
using Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract;
using VersionControlAnalyticScopeContext = Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope.Abstract.VersionControlAnalyticScopeContext;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents.Scope {
    public interface IVersionControlAnalyticScopeContext {
        string RepositoryType { get; }
        long RepositorySize { get; }
        bool IsMainBranch { get; }
        string ScopeId { get; }
        void PopScopeId();
    }
}

namespace Zenranix.Modeler.VersionControl.Api.AnalyticsEvents {
    public interface IVersionControlAnalyticScopeFactory {
        IVersionControlAnalyticsScope OpenUpdateOperationScope();
        void PrepareContext(IVersionControlSystem versionControlSystem, string checkoutDirectory, IGitBranch branch);
        void PrepareContext(IVersionControlSystem versionControlSystem, string checkoutDirectory, bool isMainLine);
        /// <summary>
        /// The factory function receives the concrete context rather than the interface, so it can
        /// reach PushScopeId.
        /// </summary>
        TScope Open<TScope>(Func<VersionControlAnalyticScopeContext, TScope> factory) where TScope : VersionControlAnalyticsScope;
    }
}
