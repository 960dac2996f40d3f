/*
 * Builds a RevRebaseState for a given IProject through a single Execute call.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl.Git.Actions;

public interface IGitUpdateRebaseStateAction
{
    RevRebaseState Execute(IProject project);
}
