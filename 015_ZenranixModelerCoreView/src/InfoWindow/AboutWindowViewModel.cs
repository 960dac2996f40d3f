/*
 * View model for the About window. It takes the displayed version from an injected version
 * provider, allows the window to be closed, and does not ask for centering on the screen. Its
 * constructor fills the inherited Links list with two actions: one opens the website through the
 * URL opener, and one shows a credits message in an info dialog.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.InfoWindow
{
    class AboutWindowViewModel : InfoWindowViewModel
    {
        private readonly IModelerVersionProvider modelerVersionProvider;

        public override string Version => modelerVersionProvider.GetDisplayVersionWithBuildNumber();

        public override bool AllowClose => true;

        public override bool ShowCenterScreen => false;

        public AboutWindowViewModel(IModelerVersionProvider modelerVersionProvider, IUrlOpener urlOpener, IDialogs dialogs)
        {
            this.modelerVersionProvider = modelerVersionProvider;

            // Each entry pairs a caption with the action run on click. Entries appear in the order
            // they are added, and the window puts a separator label between neighbours.
            this.Links.Add(new KeyValuePair<string, Action> ( "www.zenranix.com", () => urlOpener.OpenUrlWithModelerQuery("http://www.zenranix.com/") ));
            this.Links.Add(new KeyValuePair<string, Action> ( "Credits", () => dialogs.Info("This product includes software developed by Alex Sample\r\n(alex.sample@mail.example, http://www.alex-sample.example).\r\n\r\nThis product includes software developed by Sam Placeholder\r\nand Chris Demo (http://relaxngcc.sf.net/).") ) );
        }
    }
}
