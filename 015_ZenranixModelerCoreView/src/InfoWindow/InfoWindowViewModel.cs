using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.InfoWindow
{
    abstract class InfoWindowViewModel : ViewModel, IInfoWindowViewModel
    {
        private const string BACKGROUNDIMAGENAME = "InfoWindowBackground-Version-9.png";

        public abstract string Version { get; }

        /// <summary>
        /// Each read loads a new Bitmap from the embedded resource in this assembly. The window's
        /// image, width and height bindings each read it.
        /// </summary>
        public Bitmap BackgroundImage => Bitmap.FromResource("Zenranix.Modeler.Core.View.InfoWindow.Resources." + BACKGROUNDIMAGENAME, Assembly.GetExecutingAssembly());

        public abstract bool AllowClose { get; }

        public abstract bool ShowCenterScreen { get; }

        public int CopyrightYearFrom { get; } = 2005;

        /// <summary>
        /// Taken from the local clock once, when the view model is constructed.
        /// </summary>
        public int CopyrightYearTo { get; } = DateTime.Now.Year;

        public ObservableCollection<KeyValuePair<string, Action>> Links { get; } = new ObservableCollection<KeyValuePair<string, Action>>();
    }
}
