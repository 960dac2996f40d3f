/*
 * Exposes an extension's identity as a GUID, names and a typed identifier, plus its directory,
 * description and whether it can be unloaded.
 */
using Zenranix.Modeler.Extensibility.ExtensionDescriptions;
using System;

namespace Zenranix.Modeler.Extensibility.Loading;

public interface IExtensionInfo
{
    Guid UniqueID { get; }
    string UniqueName { get; }
    string Name { get; }
    string Directory { get; }
    IExtensionDescription Description { get; }
    bool SupportsUnloading { get; }
    ExtensionIdentifier Identifier { get; }
}
