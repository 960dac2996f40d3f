#nullable enable

using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Instances of this interface are returned by the IProblems.Add* methods.
    /// They can be used to make the problem more specific.
    /// </summary>
    public interface IProblem
    {
        /// <summary>
        /// Every method returns an IProblem so calls can be chained, e.g.
        /// AddError(d).Named(n).At(obj).
        /// </summary>
        IProblem Named(string name);

        IProblem At(IDocumentObject obj);

        [PublicAPI]
        IProblem At(ILocation location);

        IProblem At(IDocumentObject obj, string locationDetails);

        IProblem AtProperty(IDocumentObject obj, string propertyName);

        /// <summary>
        /// Defers working out the property name by taking a callback.
        /// </summary>
        IProblem AtProperty(IDocumentObject obj, Func<string> getPropertyName);

        [PublicAPI]
        IProblem AtModule(Core.IModule module);

        [PublicAPI]
        IProblem AtLocations<TLocation>(IEnumerable<TLocation> locations) where TLocation : ILocation;

        IProblem AtMany<TObj>(IEnumerable<TObj> objs) where TObj : IDocumentObject;

        /// <summary>
        /// Adds tasks for this problem. The action receives the same registry and updater factory
        /// as IProblemInfo.RegisterTasks.
        /// </summary>
        IProblem AddTasks(Action<ITaskRegistry, IUpdaterFactory> action);

        /// <summary>
        /// Add the details of this problem. This will be shown in the expandable part
        /// of a problem.
        /// </summary>
        [PublicAPI]
        IProblem Details(LocalizableString detailsText);

        /// <summary>
        /// Adds the availability of studio help to the problem.
        /// </summary>
        /// <param name="message">The custom message to be shown in the problems highlights view.</param>
        /// <param name="docsUrl">The documentation url that's provided by IWS.</param>
        IProblem StudioInformation(string message, string docsUrl);
    }
}
