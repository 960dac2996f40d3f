/*
 * Extends the button properties form with two additions. The first is a "Close page" radio pair
 * among the button controls. The second is an "Offline" group box holding a "Sync automatically"
 * radio pair and an explanatory label. Both pairs write straight to the SaveButton and take their
 * defaults from its constants.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons
{
    class SaveButtonForm : ButtonForm<SaveButton>
    {
        public SaveButtonForm(SaveButtonView view)
            : base(view)
        {
        }

        protected override void CollectAdditionalButtonControls(IGroup group)
        {
            base.CollectAdditionalButtonControls(group);

            group.AddRadioButtonsBool(
                    "Close page",
                    "Yes",
                    "No")
                .Get(() => Element.ClosePage)
                .Set(v => Element.ClosePage = v)
                .DefaultValue(SaveButton.DEFAULT_CLOSE_PAGE);
        }

        protected override void CollectAdditionalControls(IGroup form)
        {
            base.CollectAdditionalControls(form);

            // This group box holds the offline-only setting and its explanation.
            var grp = form.AddGroupBox("Offline");
            grp.AddRadioButtonsBool(
                    "Sync automatically",
                    "Yes",
                    "No")
                .Get(() => Element.SyncAutomatically)
                .Set(v => Element.SyncAutomatically = v)
                .DefaultValue(SaveButton.DEFAULT_SYNC_AUTOMATICALLY);
            // The label is indented to line up with the radio buttons above it.
            grp.AddLabel("When inside the offline profile, automatically synchronize objects after save.")
                .IndentControlMargin();
        }
    }
}
