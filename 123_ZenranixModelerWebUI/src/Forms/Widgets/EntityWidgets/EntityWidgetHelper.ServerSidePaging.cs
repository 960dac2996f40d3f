using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets {
    /// <summary>
    /// The server-side paging question of EntityWidgetHelper, moved here from EntityWidgetHelper.cs
    /// (out of the build: its ServerSidePaging exists nowhere).
    /// </summary>
    public static partial class EntityWidgetHelper {
        public static void GenerateServerSidePaging(EntityWidget widget, bool askGenerate) {
            if (!askGenerate || !ServerSidePaging.CanGenerate(widget)) {
                return;
            }

            if (Dialogs.AskQuestion($"Do you want to generate controls for microflow source parameters of the {Description.Type(widget, true)}? This will enable server-side paging, sorting and searching for the grid.", new[] {
                        "Yes",
                        "No"}, "No") == "Yes") {
                ServerSidePaging.Generate((Grid)widget);
            }
        }
    }
}
