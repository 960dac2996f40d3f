/*
 * Hosts the Windows Forms StoriesLegacyControl inside a WPF WindowsFormsHost so that it can serve
 * as the platform side of the Eto StoriesControl. The constructor resolves the stories presenter,
 * builds the legacy control around it and makes the host the handler's Control. Sprint changes
 * pass straight through to the legacy control. Colour and minimum size are kept on the host
 * element.
 */
using System.Windows.Forms.Integration;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.VersionControl.View.Sprintr;
using Zenranix.Modeler.VersionControl.View.Windows.Sprintr;
using Color = Eto.Drawing.Color;
using Padding = Eto.Drawing.Padding;
using StoriesControl = Zenranix.Modeler.VersionControl.View.Sprintr.StoriesControl; // the Eto control this handler serves
using DIContainer = Zenranix.Modeler.Utility.DIContainer; // DIContainer.ServiceLocator

namespace Zenranix.Modeler.VersionControl.View.Windows.Handlers
{
    [PlatformHandler(typeof(StoriesControl.IStoriesControlHandler))]
    public class StoriesControlHandler : WpfContainer<WindowsFormsHost, StoriesControl, Control.ICallback>, StoriesControl.IStoriesControlHandler
    {
        private readonly StoriesLegacyControl legacyControl;
        /// <summary>
        /// Backing field for BackgroundColor. The getter returns this stored value and does not
        /// read the host's brush back.
        /// </summary>
        private Color backgroundColor;
        public override Color BackgroundColor
        {
            get => backgroundColor;
            set
            {
                backgroundColor = value;
                // Every set builds a new solid WPF brush from the Eto colour and applies it to the
                // host.
                Control.Background = new System.Windows.Media.SolidColorBrush(
                    Eto.Wpf.WpfConversions.ToWpf(backgroundColor));
            }
        }

        public ContextMenu ContextMenu { get; set; }
        public Control Content { get; set; }
        public Padding Padding { get; set; }

        /// <summary>
        /// Kept on the WPF host element, which the layout asks for its minimum size.
        /// </summary>
        public Size MinimumSize
        {
            // The casts drop fractions, so a WPF MinWidth of 120.7 is returned as 120.
            get => new Size((int)Control.MinWidth, (int)Control.MinHeight);
            set
            {
                Control.MinWidth = value.Width;
                Control.MinHeight = value.Height;
            }
        }

        public StoriesControlHandler()
        {
            // The presenter is resolved when the handler is constructed, so IStoriesPresenter must
            // already be registered with the service locator by then.
            legacyControl = new StoriesLegacyControl(DIContainer.ServiceLocator.Resolve<IStoriesPresenter>());
            var host = new WindowsFormsHost
            {
                Child = legacyControl
            };
            // BackgroundColor and MinimumSize both write to Control, so they need this assignment
            // to have run first.
            Control = host;
        }

        public override void Remove(System.Windows.FrameworkElement child)
        {
            
        }

        public void NotifySprintChanged(SprintrConnector.Sprint sprint, bool isSprintrProject)
        {
            legacyControl.NotifySprintChanged(sprint, isSprintrProject);
        }
    }
}
