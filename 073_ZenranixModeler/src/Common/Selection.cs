using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// A thin wrapper around HashSet of selected components.
    /// </summary>
    public sealed class Selection
    {
        /// <summary>
        /// root stands in as the selection while nothing is explicitly selected; it is never put
        /// into the set itself.
        /// </summary>
        public Selection(object root)
        {
            this.root = root;
            _objects = new HashSet<object>();
        }

        public void SetRoot(object alternativeRoot)
        {
            root = alternativeRoot;
        }

        /// <summary>
        /// An empty selection yields root, and more than one selected object yields null.
        /// </summary>
        public object GetSingle()
        {
            if (_objects.Count == 0)
            {
                return root;
            }

            return (_objects.Count == 1) ? _objects.First() : null;
        }

        /// <summary>
        /// Whether the selection stands for one object, as GetSingle gives it: one object
        /// selected, or none (root).
        /// </summary>
        public bool IsSingle => _objects.Count <= 1;

        /// <summary>
        /// The first selected object; like GetMultiple, root when nothing is selected.
        /// </summary>
        public object GetFirst()
        {
            return GetMultiple().First();
        }

        /// <summary>
        /// With nothing selected this returns a list holding only root. Otherwise it returns a new
        /// list, so changing it does not affect the selection.
        /// </summary>
        public IList<object> GetMultiple()
        {
            if (_objects.Count == 0)
            {
                return ObjectUtil.Singleton(root);
            }

            IList<object> selectedObjects = _objects.ToList();
            return selectedObjects;
        }

        /// <summary>
        /// This will trigger a change event if something was removed
        /// </summary>
        public void Remove(object obj)
        {
            if (_objects.Remove(obj))
            {
                Changed?.Invoke();
            }
        }

        public IEnumerable<object> Objects
        {
            get { return _objects; }
        }

        /// <summary>
        /// This will trigger a change event if something was selected
        /// </summary>
        public void Add(object obj)
        {
            if (_objects.Add(obj))
            {
                Changed?.Invoke();
            }
        }

        /// <summary>
        /// Raises Changed even when the sequence is empty or every object was already selected.
        /// </summary>
        public void AddMany(IEnumerable<object> objects)
        {
            _objects.AddRange(objects);
            Changed?.Invoke();
        }

        /// <summary>
        /// This will trigger a change event if something was removed
        /// </summary>
        public void Clear()
        {
           if (_objects.Count > 0)
           {
               _objects.Clear();
               Changed?.Invoke();
           }
        }

        public bool Contains(object obj)
        {
            return Objects.Contains(obj);
        }

        public void Set([NotNull] object obj)
        {
            // Returning early when obj is already the sole selection avoids a redundant Changed
            // event.
            if (_objects.Count == 1 && _objects.Single() == obj)
            {
                //Nothing to do
                return;
            }
            _objects.Clear();
            _objects.Add(obj);            
            Changed?.Invoke();
        }

        /// <summary>
        /// Always raises Changed, even if the new contents equal the old, and duplicates in objects
        /// collapse into one entry.
        /// </summary>
        public void SetMany(IEnumerable<object> objects)
        {
            _objects.Clear();
            foreach (object componentView in objects)
            {
                _objects.Add(componentView);
            }
            Changed?.Invoke();
        }

        /// <summary>
        /// Goes through Remove or Add so that exactly one Changed event fires.
        /// </summary>
        public void Toggle([NotNull] object obj)
        {
            if (_objects.Contains(obj))
            {
                Remove(obj);
            }
            else
            {
                Add(obj);
            }
        }

        public List<T> GetAll<T>()
            where T : class
        {
            return _objects.OfType<T>().ToList();
        }

        /// <summary>
        /// Drops selected objects that root no longer contains, and does nothing when root is not
        /// an IStorageObject. Objects that are not IStorageObject reach Contains as null.
        /// </summary>
        public void Purge()
        {
            object component = root;

            var componentContainer = component as IStorageObject;

            if (componentContainer == null)
            {
                return;
            }

            int removeCount = _objects.RemoveWhere(o => !componentContainer.Contains(o as IStorageObject));
            if (removeCount > 0)
            {
                Changed?.Invoke();
            }
        }

        /// <summary>
        /// Fires after the set has been updated and carries no arguments, so handlers read the new
        /// state from this selection.
        /// </summary>
        public event Action Changed;
        private readonly HashSet<object> _objects;
        private object root;
    }
}
