/*
 * A do-nothing IProblem returned where no problem was added. Every method ignores its arguments
 * and returns the same instance, so chained calls such as At or AtProperty still compile and run
 * on it. Nothing is recorded: no location, name, details, studio information or tasks.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Operations;

namespace Zenranix.Modeler.Common
{
    public class StubProblem : IProblem
    {
        public IProblem Named(string name)
        {
            return this;
        }

        public IProblem At(IDocumentObject obj)
        {
            return this;
        }

        public IProblem At(ILocation location)
        {
            return this;
        }

        public IProblem At(IDocumentObject obj, string locationDetails)
        {
            return this;
        }

        public IProblem AtProperty(IDocumentObject obj, string propertyName)
        {
            return this;
        }

        public IProblem AtProperty(IDocumentObject obj, Func<string> getPropertyName)
        {
            return this;
        }

        public IProblem AtModule(IModule module)
        {
            return this;
        }

        public IProblem AtLocations<TLocation>(IEnumerable<TLocation> locations) where TLocation : ILocation
        {
            return this;
        }

        public IProblem AtMany<TObj>(IEnumerable<TObj> objs) where TObj : IDocumentObject
        {
            return this;
        }

        /// <summary>
        /// The task action is never invoked, so no fix tasks exist for a stub.
        /// </summary>
        public IProblem AddTasks(Action<ITaskRegistry, IUpdaterFactory> action)
        {
            return this;
        }

        public IProblem Details(LocalizableString detailsText)
        {
            return this;
        }

        public IProblem StudioInformation(string message, string docsUrl)
        {
            return this;
        }
    }
}
