/*
 * Application-wide property store and event hub, registered as a service, wrapping one nameless
 * root PropertyBag and relaying its change notifications through PropertyChanged. It follows the
 * project manager: opening a project records the project and its directory, and closing clears
 * every property. Get, Set and the related calls just delegate to the root bag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.State
{
    [Service]
    public class RootContext : IRootContext, IPropertyBagOwner
    {
        public event Action<IProject> ProjectOpened;

        public event Action<IProject> ProjectClosed;

        public event Action<IProject> Invalidated;

        public event Action<PropertySelector> PropertyChanged;

        public event Action<object> EventEmitted;

        public IEnumerable<ProjectContextProperty> GetProperties()
        {
            // Each entry becomes a full dotted path and the value's string form as produced by
            // interpolation.
            return _rootBag.AllProperties().Select(x => new ProjectContextProperty($"{x.Item1}", $"{x.Item2}"));
        }

        /// <summary>
        /// Emitted events only go to current EventEmitted subscribers; nothing is stored.
        /// </summary>
        public void Emit<TEvent>(TEvent evt) where TEvent : class
        {
            EventEmitted?.Invoke(evt);
        }

        private readonly PropertyBag _rootBag;
        
        public RootContext(IProjectManager projectManager)
        {
            _rootBag = new PropertyBag(this, string.Empty, null);

            projectManager.ProjectOpened += OnProjectOpened;
            projectManager.ProjectClosed += OnProjectClosed;
        }

        private void OnProjectClosed(IProject project, bool _)
        {
            // Properties are cleared before ProjectClosed fires, so its handlers find the store
            // empty; clearing raises no PropertyChanged.
            ClearProperties();
            ProjectClosed?.Invoke(project);
        }

        private void OnProjectOpened(IProject project, bool _)
        {
            // Both properties are set, each raising PropertyChanged, before Invalidated and
            // ProjectOpened run, so handlers of those events can already read them.
            Set("project.instance", project);
            Set("project.directory", project.ProjectDir);
            Invalidated?.Invoke(project);
            ProjectOpened?.Invoke(project);
        }

        private void ClearProperties()
        {
            _rootBag.Clear();
        }

        public void Set(PropertySelector selector, object value)
        {
            _rootBag.Set(selector, value);
        }

        public T Get<T>(PropertySelector selector)
        {
            return _rootBag.Get<T>(selector);
        }

        public bool TryGet<T>(PropertySelector selector, out T value)
        {
            return _rootBag.TryGet(selector, out value);
        }

        public T GetOrDefault<T>(PropertySelector selector)
        {
            return _rootBag.GetOrDefault<T>(selector);
        }

        public bool PropertyExists(PropertySelector selector)
        {
            return _rootBag.PropertyExists(selector);
        }

        public IPropertyBag GetPropertyBag(PropertySelector selector, PropertyMissingAction action)
        {
            return _rootBag.GetPropertyBag(selector, action);
        }

        public void NotifyPropertyChanged(PropertySelector selector)
        {
            PropertyChanged?.Invoke(selector);
        }
    }
}
