/*
 * Extension that picks a status item's element icon by asking the service-located icon manager for
 * the element's runtime type, falling back to the generic object icon when the manager returns
 * null.
 */
using System;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status {
    internal static class RevIconsUtil {
        public static Image GetElementEtoIcon(this DocumentStatusItem documentStatusItem) {
            var iconManager = ServiceLocator.Resolve<IIconManager>();
            // The icon follows the element's runtime type.
            Type elementType = documentStatusItem.ObjectOption.Value.GetType();
            return iconManager.GetIcon(elementType)?? EtoIcons.GenericObject;
        }
        
    }
}
