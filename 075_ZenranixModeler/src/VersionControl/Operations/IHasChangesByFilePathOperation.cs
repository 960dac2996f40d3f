/*
 * Reports, as a Result holding a bool, whether the file at a path has changes.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Operations;

[RegisterAll]
public interface IHasChangesByFilePathOperation : IVersionControlOperation
{
    public new Result<bool> Execute(string filePath);
}
