/*
 * Represents a folder item with a fixed icon and the display name "App Store modules", both
 * exposed as read-only properties through INamedObject.
 */
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
	class AppStoreModulesFolder : INamedObject
    {
        [UsedImplicitly]
        public Image Image { get; } = Icons.ModuleImported;
        [UsedImplicitly]
        public string Name { get; } = "App Store modules";
    }
}
