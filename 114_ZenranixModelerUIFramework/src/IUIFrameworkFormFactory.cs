/*
 * Creates either a framework form or a legacy Windows Forms form from a form spec.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
    public interface IUIFrameworkFormFactory
    {
        IUIFrameworkForm CreateForm(IFormSpec formSpec);

        Form CreateLegacyForm(IFormSpec formSpec);
    }
}
