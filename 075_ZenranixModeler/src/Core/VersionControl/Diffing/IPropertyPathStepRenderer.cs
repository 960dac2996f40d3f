/*
 * Turns one IPropertyPathStep into display text; Render returns an empty Option when it produces
 * nothing.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Diffing;

[RegisterAll]
public interface IPropertyPathStepRenderer
{
    /// <summary>
    /// nextStepType is an Option, so a renderer can decide applicability without any following
    /// step.
    /// </summary>
    bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType);
    Option<string> Render(IPropertyPathStep step);
}
