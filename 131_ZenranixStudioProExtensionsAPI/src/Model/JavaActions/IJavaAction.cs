/*
 * Declares a Java action as a code action with its own qualified name and a read-only list of
 * parameters, each qualified by name too.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.CodeActions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;

public interface IJavaAction : ICodeAction
{
    IQualifiedName<IJavaAction> QualifiedName { get; }

    IReadOnlyList<IJavaActionParameter> GetActionParameters();
}

public interface IJavaActionParameter : ICodeActionParameter
{
    IQualifiedName<IJavaActionParameter> QualifiedName { get; }
}
