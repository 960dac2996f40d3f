/*
 * Builds one reported problem through chained calls. A constructor sets the severity and message,
 * and methods such as At, AtProperty, Details and Named add locations and text, each returning the
 * same instance. A problem also holds one action that registers tasks; GetAssociatedTaskCategories
 * runs that action against a fresh registry together with any task providers and returns the
 * resulting categories. Locations build up in call order until ClearLocations, while the task
 * action and the text properties are replaced by each new call.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.Problems
{
    public class Problem : IProblem, IProblemInfo
    {
        /// <summary>
        /// Sets shared defaults: empty details, no locations and a task action that does nothing,
        /// so RegisterTasks can be called before AddTasks without a null action.
        /// </summary>
        private Problem(ProblemSeverity severity)
        {
            Severity = severity;
            DetailsText = "";
            locations = new List<ILocation>();
            addTasks = (_, __) => { };
        }

        public Problem(ProblemSeverity severity, LocalizableString message)
            : this(severity)
        {
            Message = message;
        }

        /// <summary>
        /// Copies the error code and docs link from the description; with the other constructor
        /// both stay null, and HasErrorCode is false.
        /// </summary>
        public Problem(ProblemSeverity severity, ProblemDescription problemDescription)
            : this(severity)
        {
            Message = problemDescription.Message;
            ErrorCode = problemDescription.ErrorCode;
            DocsUrl = problemDescription.DocsUrl;
        }

        public string Name { get; private set; }
        public ProblemSeverity Severity { get; private set; }
        public LocalizableString Message { get; private set; }
        public LocalizableString DetailsText { get; private set; }

        public ReadOnlyList<ILocation> Locations => locations.ReadOnly();

        /// <summary>
        /// Replaces any earlier action rather than adding to it, so only the last action passed in
        /// runs.
        /// </summary>
        public IProblem AddTasks(Action<ITaskRegistry, IUpdaterFactory> action)
        {
            addTasks = action;
            return this;
        }

        public IProblem Named(string name)
        {
            Name = name;
            return this;
        }

        /// <summary>
        /// Unlike the object overloads, this adds the location without a null check.
        /// </summary>
        public IProblem At(ILocation location)
        {
            locations.Add(location);
            return this;
        }

        /// <summary>
        /// A null object is skipped, so callers can pass optional elements without checking them
        /// first.
        /// </summary>
        public IProblem At(IDocumentObject obj)
        {
            if (obj != null)
            {
                locations.Add(new DocumentLocation(obj, ""));
            }

            return this;
        }

        public IProblem At(IDocumentObject obj, string locationDetails)
        {
            if (obj != null)
            {
                locations.Add(new DocumentLocation(obj, locationDetails));
            }

            return this;
        }

        /// <summary>
        /// The property name becomes the location details, so "Caption" gives "Property 'Caption'";
        /// a null or empty name leaves the details empty.
        /// </summary>
        public IProblem AtProperty(IDocumentObject obj, string propertyName)
        {
            if (obj != null)
            {
                locations.Add(new DocumentLocation(obj, String.IsNullOrEmpty(propertyName) ? "" : "Property '" + propertyName + "'"));
            }

            return this;
        }

        /// <summary>
        /// The name delegate is only called when obj is not null.
        /// </summary>
        public IProblem AtProperty(IDocumentObject obj, Func<string> getPropertyName)
        {
            if (obj != null)
            {
                string propertyName = getPropertyName();
                locations.Add(new DocumentLocation(obj, String.IsNullOrEmpty(propertyName) ? "" : "Property '" + propertyName + "'"));
            }

            return this;
        }

        /// <summary>
        /// Each object goes through At(IDocumentObject), so null entries are skipped.
        /// </summary>
        public IProblem AtMany<TObj>(IEnumerable<TObj> objs)
            where TObj : IDocumentObject
        {
            foreach (TObj obj in objs)
            {
                this.At(obj);
            }

            return this;
        }

        public IProblem AtLocations<TLocation>(IEnumerable<TLocation> _locations)
            where TLocation : ILocation
        {
            foreach (TLocation location in _locations)
            {
                At(location);
            }

            return this;
        }

        /// <summary>
        /// Adds a location for a whole module rather than for a document element.
        /// </summary>
        public IProblem AtModule(IModule module)
        {
            locations.Add(new ProjectLocation(module));
            return this;
        }

        public IProblem Details(LocalizableString detailsText)
        {
            DetailsText = detailsText;
            return this;
        }

        public void RegisterTasks(ITaskRegistry registry, IUpdaterFactory updaterFactory)
        {
            addTasks(registry, updaterFactory);
        }

        public string ErrorCode { get; private set; }

        public bool HasErrorCode { get { return !string.IsNullOrEmpty(ErrorCode); } }

        public string DocsUrl { get; private set; }

        /// <summary>
        /// Sets both values together; a later call overwrites them.
        /// </summary>
        public IProblem StudioInformation(string message, string docsUrl)
        {
            StudioMessage = message;
            StudioDocsUrl = docsUrl;
            return this;
        }

        public string StudioMessage { get; private set; }

        public string StudioDocsUrl { get; private set; }

        public void ClearLocations()
        {
            locations.Clear();
        }

        /// <summary>
        /// Restores the do-nothing action set at construction.
        /// </summary>
        public void ClearTasks()
        {
            addTasks = (_, __) => { };
        }

        /// <summary>
        /// Tasks from this problem's own action are registered first, then each provider in turn
        /// gets the same registry and this problem; the registry decides the order of the returned
        /// categories.
        /// </summary>
        public IEnumerable<TaskCategory> GetAssociatedTaskCategories(IUpdaterFactory updaterFactory, IEnumerable<IProblemTaskProvider> taskProviders)
        {
            var registry = new TaskRegistry();
            RegisterTasks(registry, updaterFactory);
            foreach (IProblemTaskProvider taskProvider in taskProviders)
            {
                taskProvider.RegisterTasks(registry, this);
            }
            return registry.OrderedCategories;
        }

        private readonly List<ILocation> locations;
        private Action<ITaskRegistry, IUpdaterFactory> addTasks;
    }
}
