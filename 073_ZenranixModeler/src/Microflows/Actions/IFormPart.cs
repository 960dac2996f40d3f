/*
 * Form section that adds its controls to a group and answers a bool check before commit.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows.Actions
{
    public interface IFormPart
    {
        void CollectControls(IGroup grp);
        bool BeforeCommit();
    }
}
