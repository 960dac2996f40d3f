/*
 * Model class for the older microflow trigger widget, holding its stored click microflow settings
 * and its old condition settings. Its write-only Visible property translates the old visibility
 * enum into ConditionalVisibilitySettings, so the old value itself is never kept on the object.
 */
#region Using
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Common;
#endregion

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Conversion
{
    [ModelClass("Forms", "MicroflowTrigger"), UINameAttribute("Microflow trigger")]
    public class OldMicroflowTrigger : OldTrigger
    {
        [UsedImplicitly]
        public OldMicroflowTrigger(IWidgetContainer container)
            : base(container)
        {
        }

        // Form v1 properties below
        #region Form v1 properties

        [ModelProperty("OnClickMicroflowSettings", RetentionType.Form)]
        public MicroflowSettings OnClickMicroflowSettings { get; set; }

        #endregion

        /// <summary>
        /// The condition settings of models saved before conditional visibility settings; read
        /// once by the conversion that turns them into ConditionalVisibilitySettings.
        /// </summary>
        [ModelProperty("ConditionSettings", RetentionType.Form)]
        public OldConditionSettings OldConditionSettings { get; set; }

        [ModelProperty("Visible", RetentionType.Project)]
        public OldButtonVisibleEnum OldVisible
        {
            set
            {
                // Only Always has an effect: it replaces the visibility settings with a fresh
                // object that ignores security. Any other value leaves the current settings as
                // they were.
                if (value == OldButtonVisibleEnum.Always)
                {
                    ConditionalVisibilitySettings = new ConditionalVisibilitySettings(this)
                                         {
                                             IgnoreSecurity = true
                                         };
                }
            }
        }
    }
}
