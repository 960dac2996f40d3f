/*
 * A named demo part, marked RegisterAll, that adds its controls to a group.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    [RegisterAll]
    public interface IUIFrameworkControlsDemoPartProvider
    {
        string Name { get; }
        void CollectControls(IGroup grp);
    }
}
