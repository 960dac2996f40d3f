/*
 * Gathers a form's buttons from a group spec and sets the default buttons.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    public interface IFormButtonsManager
    {
        void CollectButtons(IGroup formSpec, IList<ButtonSpec> buttonSpecs = null);
        void SetDefaultButtons();
    }
}
