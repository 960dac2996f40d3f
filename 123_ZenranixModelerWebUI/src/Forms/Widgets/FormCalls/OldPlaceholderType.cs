/*
 * Two placeholder kinds, Normal and Content; the ModelEnum attribute gives it the name
 * PlaceholderType under Forms, which differs from its C# name.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls {
    [ModelEnum("Forms", "PlaceholderType")]
    public enum OldPlaceholderType
    {
        [UsedImplicitly]
        Normal,
        Content
    }
}
