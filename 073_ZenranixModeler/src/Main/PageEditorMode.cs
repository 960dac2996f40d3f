/*
 * Page editor modes, structure and design, each with a localizable display name. UsedImplicitly
 * marks StructureMode as referenced without direct code use.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Main
{
    public enum PageEditorMode
    {
        [LocalizableDescription("Structure mode")] [UsedImplicitly] StructureMode,
        [LocalizableDescription("Design mode")] DesignMode
    }
}
