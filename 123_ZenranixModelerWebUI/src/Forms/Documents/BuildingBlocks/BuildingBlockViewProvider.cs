/*
 * Specializes the generic form view provider for BuildingBlock documents. It supplies only the two
 * icons and passes its three constructor dependencies unchanged to the base class, which provides
 * all other behaviour.
 */
using Eto.Drawing;

using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks
{
    [Service]
    internal class BuildingBlockViewProvider : FormBaseViewProvider<BuildingBlock>
    {
        /// <summary>
        /// Eto and System.Drawing use different image types, so each toolkit gets its own
        /// BuildingBlock icon property.
        /// </summary>
        public override Image EtoIcon => EtoIcons.BuildingBlock;
        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.BuildingBlock;

        public BuildingBlockViewProvider(IFormEditorFactory formEditorFactory, ICrossPlatformYesNo crossPlatformYesNo, IConflictStatusBarFactory conflictStatusBarFactory) : base(
            formEditorFactory, crossPlatformYesNo, conflictStatusBarFactory)
        {
        }
    }
}
