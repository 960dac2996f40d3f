/*
 * Shows the open-app dialog and returns the chosen data as an Option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public interface IOpenAppFormController
    {
        Option<OpenAppData> ShowDialog();

        /// <summary>
        /// Same dialog, started for a given Sprintr project.
        /// </summary>
        Option<OpenAppData> ShowDialogForSprintrProject(SprintrConnector.ISprintrProject sprintrProject);
    }
}
