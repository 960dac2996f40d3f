/*
 * Exposes the IEditController that a property spec supplies.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public interface IEditControllerPropertySpec
    {
        IEditController EditController { get; }
    }
}
