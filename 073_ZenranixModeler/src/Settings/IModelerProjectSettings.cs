/*
 * Settings part for modeler defaults: lowercase microflow variables, colors per action activity,
 * sequence flow line type, and association storage.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Settings
{
    public interface IModelerProjectSettings : IProjectSettingsPart
    {
        bool LowerCaseMicroflowVariables { get; set; }
        IList<ActionActivityDefaultColor> ActionActivityDefaultColors { get; }

        FlowLineType DefaultSequenceFlowLineType { get; set; }

        AssociationStorage DefaultAssociationStorage { get; set; }
    }
}
