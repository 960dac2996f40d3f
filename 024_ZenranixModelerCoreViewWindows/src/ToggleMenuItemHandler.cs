/*
 * Backs an Eto toggle menu item with a checkable WPF MenuItem whose IsChecked is the Checked
 * state. Once CheckedChanged is attached, notifications come from watching the IsChecked
 * dependency property, so they fire on any change, whether clicked or set in code.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Eto.Forms;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Menu;
using Zenranix.Modeler.Controls.Menus;
using MenuItem = System.Windows.Controls.MenuItem;

namespace Zenranix.Modeler.Core.View.Windows
{
    public class ToggleMenuItemHandler : MenuItemHandler<MenuItem, ToggleMenuItem, CheckMenuItem.ICallback>, ToggleMenuItem.IHandler
    {
        public ToggleMenuItemHandler()
        {
            Control = new MenuItem { IsCheckable = true };
        }

        public bool Checked
        {
            get { return Control.IsChecked; }
            set { Control.IsChecked = value; }
        }

        /// <summary>
        /// One descriptor is shared by all instances; each instance registers its own handler on
        /// its own MenuItem.
        /// </summary>
        private static readonly DependencyPropertyDescriptor dpdIsChecked = DependencyPropertyDescriptor.FromProperty(MenuItem.IsCheckedProperty, typeof(MenuItem));


        public override void AttachEvent(string id)
        {
            if (id == CheckMenuItem.CheckedChangedEvent)
            {
                dpdIsChecked.AddValueChanged(Control, OnIsCheckedChanged);
                return;
            }

            base.AttachEvent(id);
        }

        private void OnIsCheckedChanged(object sender, EventArgs e)
        {
            Callback.OnCheckedChanged(Widget, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
                dpdIsChecked.RemoveValueChanged(Control, OnIsCheckedChanged);
            base.Dispose(disposing);
        }
    }
}
