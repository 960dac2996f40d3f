/*
 * Base contract for every version control operation; Signature pairs a Type with an
 * IVersionControlSystem, matching the two inputs of IVersionControlManager.GetOperation.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl;

[RegisterAll]
public interface IVersionControlOperation
{
    public (Type, IVersionControlSystem) Signature { get; }
}
