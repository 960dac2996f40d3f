/*
 * Selects the document-level status state for a project status item, if one applies.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal interface IDocumentLevelStateSelector
    {
        Option<IDocumentLevelState> GetState(ProjectStatusItem projectStatusItem);
    }
}
