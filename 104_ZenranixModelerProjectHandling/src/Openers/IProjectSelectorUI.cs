/*
 * Shows and closes the project selector; callers set callbacks for new-app and exit.
 */
using System;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public interface IProjectSelectorUI
    {
        void ShowProjectSelectorForm();

        void CloseWithoutExit();

        Action OnNewAppClicked
        { set; }

        Action OnExit
        { set; }
    }
}
