/*
 * Bundles a version control system with default and private-enabled flags as an immutable value.
 */
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    readonly record struct SupportedVersionControlSystem(IVersionControlSystem System, bool IsDefault, bool IsPrivateEnabled);
}
