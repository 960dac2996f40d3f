/*
 * Splash screen view model. It cannot be closed by the user, centers on the screen, reads the
 * version from the static ModelerVersion, and shows the website caption as plain text.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.InfoWindow
{
    class SplashScreenViewModel : InfoWindowViewModel
    {
        public override bool AllowClose => false;

        public override bool ShowCenterScreen => true;

        public override string Version => ModelerVersion.GetDisplayVersionWithBuildNumber();

        public SplashScreenViewModel()
        {
            // The null action makes the window show this caption as a plain label rather than a
            // clickable link.
            Links.Add(new KeyValuePair<string, Action>("www.zenranix.com", null));
        }
    }
}
