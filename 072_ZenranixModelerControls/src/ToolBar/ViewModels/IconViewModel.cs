/*
 * Holds the image for a toolbar icon: the constructor stores it without a change notification,
 * while later sets notify.
 */
using Eto.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class IconViewModel : ToolBarItemViewModel
    {
        private Image icon;

        public IconViewModel(Image icon)
        {
            this.icon = icon;
        }

        public Image Icon
        {
            get => icon;
            set { SetField(ref icon, value); }
        }
    }
}
