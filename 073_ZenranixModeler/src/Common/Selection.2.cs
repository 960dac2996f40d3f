using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
  /// <summary>
  /// This class contains a selection of objects (in principle, meta objects).
  /// It supports an empty selection
  /// </summary>
  public sealed class Selection
  {
    /// <summary>
    /// Stands in for the selection when nothing is selected; may be null.
    /// </summary>
    private object root;
    private readonly HashSet<object> _objects;

    public event Action Changed;

    public Selection(object root)
    {
      this.root = root;
      this._objects = new HashSet<object>();
    }

    public void SetRoot(object alternativeRoot)
    {
      this.root = alternativeRoot;
    }

    /// <summary>
    /// Will return the root is no object is select, null when multiple objects are selected or the only selected object when on object os selected.
    /// </summary>
    public object GetSingle()
    {
      // Empty returns root and several objects return null, so null means either several objects
      // are selected or root is null.
      if (_objects.Count == 0)
        return root;

      if (_objects.Count == 1)
        return _objects.First();

      return null;
    }

    /// <summary>
    /// Will return the root is no object is select or a list of all selected objects.
    /// </summary>
    public IList<object> GetMultiple()
    {
      if (_objects.Count != 0)
      {
        return _objects.ToList();
      }
      // With nothing selected the list holds only root, even when root is null.
      return ObjectUtil.Singleton<object>(root);
    }

    /// <summary>
    /// Return a enumeration of actual objects
    /// </summary>
    public IEnumerable<object> Objects
    {
      // Live view of the set, not a copy; changing the selection while iterating it throws.
      get { return this._objects; }
    }

    /// <summary>
    /// Deselects the selection.
    /// </summary>
    public void Clear()
    {
      if (this._objects.Count > 0)
      {
        this._objects.Clear();
        if (Changed != null) Changed();
      }
    }

    /// <summary>
    /// Adds an object to the selection.
    /// </summary>
    public void Add(object obj)
    {
      if (this._objects.Add(obj))
      {
        if (Changed != null) Changed();
      }
    }

    /// <summary>
    /// Adds a list of objects to the selection.
    /// </summary>
    public void AddMany(IEnumerable<object> objects)
    {
      _objects.AddRange(objects);
      if (Changed != null) Changed();
    }

    /// <summary>
    /// Removes an object from the selection
    /// </summary>
    public void Remove(object obj)
    {
      if (_objects.Remove(obj))
      {
        if (Changed != null) Changed();
      }
    }

    /// <summary>
    /// Checks if an object is selected.
    /// </summary>
    public bool Contains(object obj)
    {
      return Objects.Contains(obj);
    }

    /// <summary>
    /// Sets selected object. If you want to specify multiple objects use 'SetMany' instead.
    /// </summary>
    public void Set([NotNull] object obj)
    {
      // Re-setting the sole selected object is a no-op and raises no Changed.
      if (_objects.Count == 1 && _objects.Single() == obj)
        return;

      _objects.Clear();
      _objects.Add(obj);
      if (Changed != null) Changed();
    }

    /// <summary>
    /// Sets selected objects. 
    /// </summary>
    public void SetMany(IEnumerable<object> objects)
    {
      // Unlike Set, this always raises Changed, even when the new set equals the old.
      _objects.Clear();
      foreach (var o in objects)
      {
        _objects.Add(o);
      }
      if (Changed != null) Changed();
    }

    public void Toggle([NotNull] object obj)
    {
      // Goes through Remove or Add so that Changed is raised.
      if (_objects.Contains(obj))
        Remove(obj);
      else
        Add(obj);
    }

    public List<T> GetAll<T>() where T : class
    {
      return _objects.OfType<T>().ToList();
    }

    public void Purge()
    {
      var container = root as IStorageObject;
      if (container != null)
      {
        // Keeps only objects found under root. Nothing is removed when root is not an
        // IStorageObject, and Changed is not raised.
        _objects.RemoveWhere(o => !StorageUtil.Contains(container, o as IStorageObject, true));
      }
    }
  }
}
