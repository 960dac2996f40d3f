/*
 * A do-nothing IProblem returned when no problem was recorded. Every builder method ignores its
 * arguments and returns the same instance, so chained calls such as At, Details or AddTasks after
 * a passing check record nothing. Task actions given to it are never run.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common {
    public class StubProblem : IProblem {
        public IProblem Named(string name) => this;

        public IProblem At(IDocumentObject obj) => this;

        public IProblem At(ILocation location) => this;

        public IProblem At(IDocumentObject obj, string locationDetails) => this;

        public IProblem AtProperty(IDocumentObject obj, string propertyName) => this;

        public IProblem AtProperty(IDocumentObject obj, Func<string> getPropertyName) => this;

        public IProblem AtModule(IModule module) => this;

        public IProblem AtLocations<TLocation>(IEnumerable<TLocation> locations) where TLocation : ILocation => this;

        public IProblem AtMany<TObj>(IEnumerable<TObj> objs) where TObj : IDocumentObject => this;

        public IProblem AddTasks(Action<TaskRegistry> action) => this;

        public IProblem AddTasks(Action<ITaskRegistry, Zenranix.Modeler.Operations.IUpdaterFactory> action) => this;

        public IProblem Details(string detailsText) => this;

        public IProblem StudioInformation(string message, string docsUrl) => this;
    }
}
