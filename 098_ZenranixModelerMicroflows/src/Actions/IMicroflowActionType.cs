/*
 * Describes one action kind: its names, category, AllowedIn flags, action Type and optional image
 * data. Create builds an instance and accepts a null container.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions {
    public interface IMicroflowActionType {
        string Name { get; }
        string QualifiedName { get; }
        string Category { get; }
        AllowedIn AllowedIn { get; }
        Type ActionType { get; }
        [CanBeNull]
        MicroflowActionImageData? ImageData { get; }

        MicroflowAction Create(ActionActivity? container);
    }
}
