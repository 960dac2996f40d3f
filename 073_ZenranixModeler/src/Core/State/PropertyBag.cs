/*
 * Stores properties in a tree of nested bags addressed by dotted selectors: every segment but the
 * last names a child bag, and the last names the value. Each bag guards its own dictionary with a
 * reader-writer lock. Public calls first walk down through NavigateTo, which can create missing
 * bags, throw or return null. Nested bags share the root's owner, so Update reports full paths
 * straight to it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Zenranix.Modeler.Core.State;

internal class PropertyBag : IPropertyBag, IPropertyBagOwner
{
    private readonly IPropertyBagOwner owner;
    private readonly string name;
    private readonly PropertyBag parent;
    private readonly Dictionary<string, object> _properties = new();

    /// <summary>
    /// A lock request that is not granted within this timeout throws instead of blocking
    /// indefinitely.
    /// </summary>
    private readonly ReaderWriterLock rwl = new();
    private readonly TimeSpan timeout = TimeSpan.FromSeconds(5);

    public PropertyBag(IPropertyBagOwner owner, string name, PropertyBag parent)
    {
        this.owner = owner;
        this.name = name;
        this.parent = parent;
    }

    public void Set(PropertySelector selector, object value)
    {
        // Missing intermediate bags are created, e.g. "a.b.c" on an empty bag adds bags a and b
        // and stores c in b.
        var permanent = NavigateTo(selector, PropertyMissingAction.Create);
        permanent.Update(selector.ValueKey, value);
    }

    public T Get<T>(PropertySelector selector)
    {
        var permanent = NavigateTo(selector, PropertyMissingAction.Throw);
        return permanent.GetProperty<T>(selector.ValueKey, selector.OriginalPath);
    }

    public bool TryGet<T>(PropertySelector selector, out T value)
    {
        value = default;
        // Only a missing property gives false; a stored value of the wrong type still throws from
        // the cast in Get.
        if (!PropertyExists(selector))
            return false;
        value = Get<T>(selector);
        return true;
    }

    public T GetOrDefault<T>(PropertySelector selector)
    {
        return TryGet<T>(selector, out var value) ? value : default;
    }

    public bool PropertyExists(PropertySelector selector)
    {
        var permanent = NavigateTo(selector, PropertyMissingAction.None);
        return permanent?.ContainsKey(selector.ValueKey) ?? false;
    }

    private bool ContainsKey(string value)
    {
        try
        {
            rwl.AcquireReaderLock(timeout);
            return _properties.ContainsKey(value);
        }
        finally
        {
            rwl.ReleaseReaderLock();
        }
    }

    public IPropertyBag GetPropertyBag(PropertySelector selector, PropertyMissingAction action)
    {
        // ToBagSelector turns the value key into one more navigation step, so the whole path names
        // a bag, e.g. "project" returns the child bag project.
        return NavigateTo(selector.ToBagSelector(), action);
    }

    /// <summary>
    /// Only this bag's dictionary is emptied, dropping any nested bags with it, and no change
    /// notification is raised.
    /// </summary>
    public void Clear()
    {
        try
        {
            rwl.AcquireWriterLock(timeout);
            _properties.Clear();
        }
        finally
        {
            rwl.ReleaseWriterLock();
        }
    }

    public IEnumerable<(PropertySelector, object)> AllProperties()
    {
        try
        {
            rwl.AcquireReaderLock(timeout);
            // Nested bags are flattened recursively and not yielded themselves; the reader lock
            // stays held until the enumeration ends or is disposed, since the finally runs only
            // then.
            foreach (var (key, value) in _properties.Select(p => (p.Key, p.Value)))
            {
                if (value is PropertyBag bag)
                {
                    foreach (var p in bag.AllProperties())
                        yield return p;
                    continue;
                }

                var selector = ComposeSelector(key);
                yield return (selector, value);
            }
        }
        finally
        {
            rwl.ReleaseReaderLock();
        }
    }

    private void Update(string key, object value)
    {
        PropertySelector selector;
        try
        {
            rwl.AcquireWriterLock(timeout);
            if (_properties.ContainsKey(key))
                _properties[key] = value;
            else
                _properties.Add(key, value);
            // The full path is composed while still locked, but the owner is notified after the
            // lock is released, so handlers run without it.
            selector = ComposeSelector(key);
        }
        finally
        {
            rwl.ReleaseWriterLock();
        }

        owner.NotifyPropertyChanged(selector);
    }

    private T GetProperty<T>(string key, string path)
    {
        try
        {
            rwl.AcquireReaderLock(timeout);

            if (_properties.ContainsKey(key))
                return (T)_properties[key];
            // A missing key is reported as InvalidCastException, the same type a mismatching cast
            // throws.
            throw new InvalidCastException($"Unable to find '{key}' property in '{path}'");
        }
        finally
        {
            rwl.ReleaseReaderLock();
        }
    }

    private PropertyBag NavigateTo(PropertySelector selector, PropertyMissingAction action)
    {
        if (!selector.Qualified)
            return this;

        bool exists;
        object value;
        try
        {
            rwl.AcquireReaderLock(timeout);
            exists = _properties.TryGetValue(selector.RootKey, out value);
        }
        finally
        {
            rwl.ReleaseReaderLock();
        }

        if (exists)
        {
            if (value is PropertyBag bag)
                return bag.NavigateTo(selector.Next, action);

            // A plain value sits where a bag is needed. With Create or Throw this throws, e.g.
            // setting "a.b.c" after "a.b" holds a number; with None it returns null.
            if (action != PropertyMissingAction.None)
                throw new InvalidCastException($"Unable to cast '{selector.RootKey}' in '{selector.OriginalPath}', the property already exist");
            return null;
        }

        switch (action)
        {
            case PropertyMissingAction.Create:
            {
                // this property bag will be owner of the nested property bag
                PropertyBag bag;
                try
                {
                    rwl.AcquireWriterLock(timeout);
                    // Checking again under the writer lock catches a bag or value another thread
                    // added after the reader lock was released.
                    if (_properties.TryGetValue(selector.RootKey, out var current))
                        bag = current as PropertyBag ?? throw new InvalidCastException($"Unable to cast '{selector.RootKey}' in '{selector.OriginalPath}', the property already exist");
                    else
                    {
                        // The new bag gets this bag as parent for path composition and the same
                        // owner for notifications.
                        bag = new PropertyBag(owner, selector.RootKey, this);
                        _properties.Add(selector.RootKey, bag);
                    }
                }
                finally
                {
                    rwl.ReleaseWriterLock();
                }

                return bag.NavigateTo(selector.Next, action);
            }
            case PropertyMissingAction.Throw:
                throw new InvalidOperationException($"Property '{selector.RootKey}' does not exist in '{selector.OriginalPath}'");
            case PropertyMissingAction.None:
            default:
                return null;
        }
    }

    public void NotifyPropertyChanged(PropertySelector selector)
    {
        owner?.NotifyPropertyChanged(selector);
    }

    private PropertySelector ComposeSelector(string name)
    {
        // Paths are built by walking up to the nameless root: in bag project under the root,
        // ComposeSelector("directory") asks the root for "project.directory".
        return string.IsNullOrWhiteSpace(this.name)
            ? PropertySelector.From(name)
            : parent.ComposeSelector(this.name + "." + name);
    }
}
