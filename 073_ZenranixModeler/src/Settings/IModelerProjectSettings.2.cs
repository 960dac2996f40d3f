/*
 * A settings part with modeler preferences: a flag for lower-case microflow variable names and a
 * list of default colors for action activities.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Thumbnails;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Documents;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public interface IModelerProjectSettings : IProjectSettingsPart
    {
        #region Properties
        bool LowerCaseMicroflowVariables { get; set; }
        IList<ActionActivityDefaultColor> ActionActivityDefaultColors { get; }
        #endregion
    }
}
