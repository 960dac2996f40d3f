/*
 * Base state shared by the toolbar item view models here: enabled and visible flags, both true by
 * default, with Enabled virtual so subclasses can add their own conditions.
 */
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class ToolBarItemViewModel : ViewModel
    {
        protected bool enabled = true;
        private bool visible = true;

        public virtual bool Enabled
        {
            get => enabled;
            set => SetField(ref enabled, value);
        }

        public bool Visible
        {
            get => visible;
            set => SetField(ref visible, value);
        }
    }
}
