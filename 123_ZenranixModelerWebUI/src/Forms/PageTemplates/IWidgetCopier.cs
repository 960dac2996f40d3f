/*
 * Declares copying a widget; the generic constraint returns the caller's own widget type, so no
 * cast is needed.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    public interface IWidgetCopier {
        T Copy<T>(T source) where T : Widget;
    }
}
