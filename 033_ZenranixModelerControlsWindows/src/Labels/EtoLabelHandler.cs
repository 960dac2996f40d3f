using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Utility.Gui;
using EtoLabel = Zenranix.Modeler.Controls.Labels.EtoLabel;

namespace Zenranix.Modeler.Controls.Windows.Labels
{
    /// <summary>
    /// A WPF label linked to its target control, so that the label's access key focuses the target.
    /// </summary>
    [PlatformHandler(typeof(EtoLabel.IEtoLabelHandler))]
    public class EtoLabelHandler : LabelHandler, EtoLabel.IEtoLabelHandler
    {
        private Control target;

        public Control Target
        {
            get => target;
            set
            {
                target = value;
                Control.Target = value?.ToNative();
            }
        }
    }
}
