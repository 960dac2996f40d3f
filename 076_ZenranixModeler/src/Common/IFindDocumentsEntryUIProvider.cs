/*
 * Contract with one method that lets an implementer add its controls into a supplied group.
 */
using Eto.Forms;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common
{
    public interface IFindDocumentsEntryUIProvider
    {
        void CollectControls(IGroup grp);
    }
}
