using Eto.Forms;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    /// <summary>
    /// Interface for toolbox implementations
    /// </summary>
    interface IToolbox : IDockableWindowContent, IBindable
    {
        /// <summary>
        /// Method that rebuilds the whole toolbox window
        /// </summary>
        void Rebuild();
    }
}
