using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Forms
{
    [Handler(typeof(ITransparentFormHandler))]
    public partial class TransparentForm : FormBase
    {
    }
}
