using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Form spec of a message dialog: its title is the dialog type (Information, Warning, Error,
    /// Question), it shows the text and, when given, the details below it. Derived dialogs add
    /// their own controls in <see cref="CollectMessageControls"/>. Written from its callers
    /// (CheckboxDialog, DontAskAgainDialog and the message dialogs that derive from it).
    /// </summary>
    public class DialogFormSpec : DefaultFormSpec
    {
        private const int DETAILS_ROWS = 6;

        public DialogFormSpec(DialogType dialogType, LocalizableString text, LocalizableString details = default, bool isDetailsSectionCollapsible = true)
        {
            DialogType = dialogType;
            Text = text;
            Details = details;
            IsDetailsSectionCollapsible = isDetailsSectionCollapsible;
        }

        public DialogType DialogType { get; }

        public LocalizableString Text { get; }

        public LocalizableString Details { get; }

        public bool IsDetailsSectionCollapsible { get; }

        public override string Title => DialogType.GetLocalizedCaption();

        public override bool AllowMaximize => false;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            CollectMessageControls(grp);
        }

        /// <summary>
        /// The text, then the details (read-only) when there are any.
        /// </summary>
        protected virtual void CollectMessageControls(IGroup grp)
        {
            if (!Text.IsEmpty)
            {
                grp.AddLabel(Text);
            }

            if (!Details.IsEmpty)
            {
                grp.AddMultilineTextBox("Details".I18n(), DETAILS_ROWS)
                    .Get(() => (string)Details)
                    .Editable(false);
            }
        }
    }
}
