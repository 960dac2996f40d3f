/*
 * Describes one property path step: the container's type, the stored property name, whether it is
 * a list, and typed access to the container.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Core.VersionControl.Diffing;

public interface IPropertyPathStep
{
    Type ContainerType { get; }
    string StoragePropertyName { get; }
    bool IsListProperty { get; }

    TContainerType GetContainer<TContainerType>();
}
