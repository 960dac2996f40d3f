/*
 * Eto panel that passes its dock view model and Init call on to the platform handler chosen
 * through the Handler attribute, and rejects every drag over it.
 */
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    [Handler(typeof(IDockControlHandler))]
    public class DockControl : Panel
    {
        public interface IDockControlHandler : Panel.IHandler
        {
            IDockControlViewModel DockControlViewModel { get; set; }
            void Init();
        }

        private IDockControlHandler DockControlHandler => (IDockControlHandler)Handler;

        public DockControl(IDockControlViewModel dockControlViewModel)
        {
            DockControlHandler.DockControlViewModel = dockControlViewModel;
        }

        public void Init() => DockControlHandler.Init();

        /// <summary>
        /// The base is not called, so DragOver subscribers never run, and Effects None marks any
        /// drop here as refused.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effects = DragEffects.None;
        }
    }
}
