/*
 * Equatable name with short and full forms; the generic variant resolves it to an object.
 */
using System;

namespace Zenranix.Modeler.Extension.Model;

public interface IQualifiedName : IEquatable<IQualifiedName>
{
    string Name { get; }

    string FullName { get; }
}

public interface IQualifiedName<out T> : IQualifiedName where T : class
{
    T Resolve();
}
