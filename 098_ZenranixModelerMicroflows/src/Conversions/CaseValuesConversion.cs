/*
 * Runs once over every SequenceFlow in storage, moving each non-null OldCaseValue into the current
 * case value through SetCaseValue and then clearing the old field.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Microflows.Conversions
{
    public class CaseValuesConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "CaseValuesConversion";
            }
        }

        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<SequenceFlow>().ToList().ForEach(sequenceFlow =>
            {
                if (sequenceFlow.OldCaseValue is not null)
                {
                    sequenceFlow.SetCaseValue(sequenceFlow.OldCaseValue);
                    // Once this is cleared, the null check above fails, so a later pass skips this
                    // flow.
                    sequenceFlow.OldCaseValue = null;
                }
            });
        }
    }
}
