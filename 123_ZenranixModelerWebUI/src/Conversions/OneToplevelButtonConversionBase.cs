/*
 * Base for conversions that replace old button widgets with ActionButtons carrying a client
 * action. Subclasses implement GetAction. Convert calls it for every Button, and a non-null result
 * makes it build an ActionButton in the same container that copies the old button's ID,
 * appearance, visibility and naming settings. The new button's IDs are fixed and it takes the old
 * button's place through ReplaceChild.
 */
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;

namespace Zenranix.Modeler.WebUI.Conversions {
    internal abstract class OneToplevelButtonConversionBase : OneTimeConversionBase {
        /// <summary>
        /// Returns null for buttons that should stay unchanged.
        /// </summary>
        protected abstract ClientAction GetAction(Button button);

        public override void Convert(IProject project) {
            // The snapshot keeps the loop's sequence stable while ReplaceChild changes containers
            // during the loop.
            foreach (var button in project.GetAllStorageObjects<Button>().ToList()) {
                var action = GetAction(button);

                if (action != null) {
                    var newButton = new ActionButton(button.Container, true) {
                        ID = button.ID,
                        Action = action,
                        Icon = button.Icon,
                        RenderType = button.RenderType,
                        ButtonStyle = button.ButtonStyle,
                        ConditionalVisibilitySettings = button.ConditionalVisibilitySettings,
                        Name = button.Name,
                        Class = button.Class,
                        Style = button.Style,
                        TabIndex = button.TabIndex
                    };
                    // Caption and TooltipText are set through reflection on the public instance
                    // property. If such a property is missing, GetProperty returns null and this
                    // call throws.
                    typeof(ActionButton).GetProperty("Caption", BindingFlags.Public | BindingFlags.Instance).SetValue(newButton, button.Caption, null);
                    typeof(ActionButton).GetProperty("TooltipText", BindingFlags.Public | BindingFlags.Instance).SetValue(newButton, button.TooltipText, null);

                    // FixIDs runs on the new button before it is inserted into the container.
                    FixIDs(newButton);

                    // The old button is replaced in its container by this single new widget.
                    button.Container.ReplaceChild(button, new IWidget[] { newButton });
                }
            }
        }
    }
}
