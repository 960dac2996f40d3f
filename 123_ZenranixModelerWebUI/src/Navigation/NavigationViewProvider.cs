/*
 * Supplies the view for navigation documents. It is available only while the cross-platform check
 * reports true, and it opens its editor as a tab rather than modally. Each tab wraps a
 * NavigationEditor for the document in a HostedTabbedEditor along with the injected conflict
 * status bar factory.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.TabbedEditors;
using Zenranix.Modeler.Utility;
using System.Drawing;

namespace Zenranix.Modeler.WebUI.Navigation
{
    [Service]
    internal class NavigationViewProvider : DocumentViewProviderBase<NavigationDocument>
    {
        private readonly ICrossPlatformYesNo crossPlatformYesNo;
        private readonly IConflictStatusBarFactory conflictStatusBarFactory;

        public override Eto.Drawing.Image EtoIcon => EtoIcons.DesktopNavigation;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.DesktopNavigation;

        public override bool HasModalEditor => false;

        /// <summary>
        /// Evaluated on every access, so availability tracks the current cross-platform value
        /// rather than one captured at construction.
        /// </summary>
        public override bool IsEnabled => crossPlatformYesNo.IsCrossPlatform;

        public NavigationViewProvider(ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory)
        {
            this.crossPlatformYesNo = crossPlatformYesNo;
            this.conflictStatusBarFactory = conflictStatusBarFactory;
        }

        protected override ITabbedEditor CreateTabbedEditor(NavigationDocument document)
        {
            // A fresh NavigationEditor is built per call, and the conflict status bar factory goes
            // to the hosting wrapper, not to the inner editor.
            return new HostedTabbedEditor(this.conflictStatusBarFactory, new NavigationEditor(document));
        }
    }
}
