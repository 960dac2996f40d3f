using System;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status {
    internal static class RevIconsUtil {
        /// <summary>
        /// Falls back to the generic object icon when the icon manager has none for the element's
        /// type.
        /// </summary>
        public static Image GetElementEtoIcon(this DocumentStatusItem documentStatusItem) {
            var iconManager = ServiceLocator.Resolve<IIconManager>();
            // Resolves the runtime type from the cached type name stored on the object.
            Type elementType = Database.TypeCache.GetCachedType(documentStatusItem.Object.Type).Type;
            return iconManager.GetIcon(elementType)?? EtoIcons.GenericObject;
        }
        
    }
}
