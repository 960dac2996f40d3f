/*
 * A test component adds its controls to the given group.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.UIFramework.Test
{
    public interface IComponentTest
    {
        void CollectControls(IGroup grp);
    }
}
