/*
 * Resolves whether an entity widget's contents should be filled automatically, asking the user
 * when told to, and on Yes runs the widget's own generation through the undo manager.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets {
    public static partial class EntityWidgetHelper {
        public static void GenerateContents(EntityWidget widget, GenerateContentsEnum generateContents, IModelerSettingsManager modelerSettingsManager) {
            IEntity entity = EntityContainerUtil.GetEntity(widget);
            // With no entity found, it returns before any dialog appears.
            if (entity == null) {
                return;
            }
            // Ask becomes Yes or No; the DefaultAutoFill setting only picks the preselected
            // answer, e.g. true preselects "Yes".
            if (generateContents == GenerateContentsEnum.Ask) {
                var question = "Do you want to automatically fill the contents of the " + Description.Type(widget, true) + "?";
                var defaultAnswer = modelerSettingsManager.Settings.DefaultAutoFill ? "Yes" : "No";
                generateContents = Dialogs.AskQuestion(question, new[] {
                    "Yes",
                    "No"
                }, defaultAnswer) == "Yes" ? GenerateContentsEnum.Yes : GenerateContentsEnum.No;
            }
            // No, and any value other than Yes, does nothing.
            if (generateContents == GenerateContentsEnum.Yes) {
                UndoManager.Do(widget, "generate contents", () =>
                    widget.GenerateContents(entity)
                );
            }
        }
    }
}
