/*
 * Stores each NewButton's entity reference as an entity path. Buttons with a non-null OldEntityId
 * get a RootEntityPath built from that ID. The ID is then cleared, so the reference is kept only
 * in OldEntityPath. Buttons with no ID are left as they are.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;

namespace Zenranix.Modeler.WebUI.Conversions {
    internal class NewButtonEntityToEntityPath : OneTimeConversionBase {
        public override string Name => "NewButtonEntityToEntityPath";

        public override void Convert(IProject project) {
            project.GetAllStorageObjects<NewButton>().Where(button => button.OldEntityId != null).ForEach(button => {
                button.OldEntityPath = new RootEntityPath(button.OldEntityId);
                button.OldEntityId = null;
            });
        }
    }
}
