using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    public partial class MultiImageTextCellContentWrapper
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface IMultiImageTextCellContentWrapperHandler : StackLayout.IHandler
        {
        }
    }
}
