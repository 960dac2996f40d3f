/*
 * Immutable record of where an object sits in a version: its container's ID, the property that
 * holds it, the position when that property is a list, whether its type is a selectable element,
 * and whether it stayed, was created or was deleted.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DiffLib;

class ObjectInfo
{
    /// <summary>
    /// State defaults to StillThere when the caller does not give one.
    /// </summary>
    public ObjectInfo(
        Guid containerID,
        string containerPropertyName,
        Option<int> containerPropertyIndex,
        bool isSelectableElement,
        ObjectInfoState state = ObjectInfoState.StillThere)
    {
        this.ContainerID = containerID;
        this.ContainerPropertyName = containerPropertyName;
        this.ContainerPropertyIndex = containerPropertyIndex;
        this.IsSelectableElement = isSelectableElement;
        this.State = state;
    }

    public Guid ContainerID { get; }
    public string ContainerPropertyName { get; }
    public Option<int> ContainerPropertyIndex { get; }
    public bool IsSelectableElement { get; }
    public ObjectInfoState State { get; }
}
