/*
 * Wraps an already-resolved model object with its short and full names, so it can be passed
 * wherever a qualified name is expected. Resolve simply hands back the stored object.
 */
using System;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.DatabaseConnector.Extension.Model;

public class MxQualifiedName<T> : IQualifiedName<T> where T : class
{
    private readonly T obj;

    private string name { get; set; }
    private string fullName { get; set; }

    string IQualifiedName.Name => name;

    string IQualifiedName.FullName => fullName;

    public T Resolve()
    {
        return obj;
    }

    public MxQualifiedName(T obj, string name, string fullName)
    {
        this.obj = obj;
        this.name = name;
        this.fullName = fullName;
    }

    /// <summary>
    /// Equality compares only the full names, using ordinal, case-sensitive string equality; the
    /// wrapped objects are never compared.
    /// </summary>
    public bool Equals(IQualifiedName other)
    {
        return fullName.Equals(other.FullName);
    }
}
