using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Forms
{
    public partial class TransparentForm
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface ITransparentFormHandler : FormBase.IFormBaseHandler
        {
        }
    }
}
