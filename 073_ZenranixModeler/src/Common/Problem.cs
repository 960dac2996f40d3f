/*
 * Holds a single problem: its severity, message, optional error code, arguments and docs link, and
 * its locations. Every builder method returns the same instance, so calls can be chained. Tasks
 * are not stored as objects. A single action is kept instead, and it is run again into a fresh
 * TaskRegistry each time menu items or task categories are requested.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common {
    public class Problem : IProblem, IProblemInfo {
        readonly List<ILocation> locations;
        public string Name { get; private set; }
        public string Message { get; }
        public ProblemSeverity Severity { get; }
        public string DetailsText { get; private set; }
        public ReadOnlyList<ILocation> Locations => locations.ReadOnly();
        /// <summary>
        /// Starts as a no-op so that collecting tasks always works. Each AddTasks overload replaces
        /// this action instead of chaining onto it.
        /// </summary>
        private Action<TaskRegistry> addTasks;

        private Problem(ProblemSeverity severity) {
            Severity = severity;
            DetailsText = "";
            locations = new List<ILocation>();
            addTasks = r => { };
        }

        public Problem(ProblemSeverity severity, string messageFormat, params object[] args)
            : this(severity) {
            // The message is formatted only when arguments are given, so a message such as "Use
            // {x}" with no arguments is kept literally instead of throwing a format error.
            Message = args.Length > 0 ? string.Format(messageFormat, args) : messageFormat;
        }

        public Problem(ProblemSeverity severity, ProblemDescription problemDescription)
            : this(severity) {
            Message = problemDescription.Message;
            ErrorCode = problemDescription.ErrorCode;
            Arguments = problemDescription.Arguments;
            DocsUrl = problemDescription.DocsUrl;
        }

        public IProblem AddTasks(Action<TaskRegistry> action) {
            addTasks = action;
            return this;
        }

        // from the other copy (src/Core/Problems/Problem.cs): the protected-module sanitizer (106) takes
        // a problem's locations and tasks off before it adds the API-level ones
        public void ClearLocations() {
            locations.Clear();
        }

        /// <summary>
        /// Resets to the same no-op action the constructor installs.
        /// </summary>
        public void ClearTasks() {
            addTasks = r => { };
        }

        /// <summary>
        /// The form whose tasks also change the model: the updater factory is resolved when the
        /// tasks are collected. Like the other form, it replaces any earlier action.
        /// </summary>
        public IProblem AddTasks(Action<ITaskRegistry, Zenranix.Modeler.Operations.IUpdaterFactory> action) {
            addTasks = r => action(r, Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<Zenranix.Modeler.Operations.IUpdaterFactory>());
            return this;
        }

        public IProblem Named(string name) {
            Name = name;
            return this;
        }

        public IProblem At(ILocation location) {
            locations.Add(location);
            return this;
        }

        /// <summary>
        /// Unlike At(ILocation), a null object adds nothing, so callers may pass an optional object
        /// directly.
        /// </summary>
        public IProblem At(IDocumentObject obj) {
            if (obj != null)
                locations.Add(new DocumentLocation(obj, ""));
            return this;
        }

        public IProblem At(IDocumentObject obj, string locationDetails) {
            if (obj != null)
                locations.Add(new DocumentLocation(obj, locationDetails));
            return this;
        }

        public IProblem AtProperty(IDocumentObject obj, string propertyName) {
            if (obj != null) {
                // Example: "Caption" becomes "Property 'Caption'", while an empty name leaves the
                // location with no detail text.
                string locationDetails = propertyName == "" ? propertyName : "Property '" + propertyName + "'";
                locations.Add(new DocumentLocation(obj, locationDetails));
            }
            return this;
        }

        public IProblem AtProperty(IDocumentObject obj, Func<string> getPropertyName) {
            if (obj != null) {
                // The callback runs only when the object is not null, so the name is not computed
                // for a location that would be dropped.
                string propertyName = getPropertyName();
                string locationDetails = propertyName == "" ? propertyName : "Property '" + propertyName + "'";
                locations.Add(new DocumentLocation(obj, locationDetails));
            }
            return this;
        }

        public IProblem AtMany<TObj>(IEnumerable<TObj> objs) where TObj : IDocumentObject {
            // Each object goes through At(IDocumentObject), so nulls in the sequence are skipped.
            foreach (var location in objs)
                At(location);
            return this;
        }

        public IProblem AtLocations<TLocation>(IEnumerable<TLocation> _locations) where TLocation : ILocation {
            foreach (var location in _locations)
                At(location);
            return this;
        }

        public IProblem AtModule(IModule module) {
            // The module is recorded as a ProjectLocation, which has no element text.
            locations.Add(new ProjectLocation(module));
            return this;
        }

        public IProblem Details(string detailsText) {
            DetailsText = detailsText;
            return this;
        }

        public void GetToolStripItems(List<ToolStripItem> items) {
            // A new registry is built on each call, so the task action runs again every time the
            // menu is shown.
            var r = new TaskRegistry();
            addTasks(r);
            ContextMenuGenerator.CollectLegacyMenuItems(r.OrderedCategories, items);
        }

        public IEnumerable<TaskCategory> GetAssociatedTaskCategories() {
            var r = new TaskRegistry();
            addTasks(r);
            return r.OrderedCategories;
        }

        public string ErrorCode { get; }

        public bool HasErrorCode => !string.IsNullOrEmpty(ErrorCode);

        public Dictionary<string, string> Arguments { get; }
        public string DocsUrl { get; }

        /// <summary>
        /// Stores a second message and docs link next to the main ones; it does not change Message
        /// or DocsUrl.
        /// </summary>
        public IProblem StudioInformation(string message, string docsUrl) {
            StudioMessage = message;
            StudioDocsUrl = docsUrl;

            return this;
        }

        public string StudioMessage { get; private set; }
        public string StudioDocsUrl { get; private set; }
    }
}
