using System.Collections.Generic;
using System.Linq;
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

        private readonly List<LocalizableString> customButtonCaptions = new List<LocalizableString>();

        private readonly List<LocalizableString> defaultButtonCaptions = new List<LocalizableString>();

        private readonly Theming.Icon icon;

        private readonly string title;

        private string pressedButtonCaption;

        public DialogFormSpec(DialogType dialogType, LocalizableString text, LocalizableString details = default, bool isDetailsSectionCollapsible = true)
        {
            DialogType = dialogType;
            Text = text;
            Details = details;
            IsDetailsSectionCollapsible = isDetailsSectionCollapsible;
        }

        /// <summary>
        /// A dialog with a title of its own and an icon beside the text (e.g. the assist's dialogs).
        /// </summary>
        public DialogFormSpec(Theming.Icon icon, LocalizableString title, LocalizableString text)
            : this(DialogType.Information, text)
        {
            this.icon = icon;
            this.title = title;
        }

        public DialogType DialogType { get; }

        public LocalizableString Text { get; }

        public LocalizableString Details { get; }

        public bool IsDetailsSectionCollapsible { get; }

        public override string Title => title ?? DialogType.GetLocalizedCaption();

        public override bool AllowMaximize => false;

        /// <summary>
        /// Adds a button with this caption that closes the dialog; once any is added, these buttons
        /// replace OK and Cancel, in the order they were added.
        /// </summary>
        protected void AddCustomButton(LocalizableString caption)
        {
            customButtonCaptions.Add(caption);
        }

        /// <summary>
        /// Adds a default button with this caption that closes the dialog as OK; once any is added,
        /// these buttons replace OK and Cancel.
        /// </summary>
        public void AddDefaultButton(LocalizableString caption)
        {
            defaultButtonCaptions.Add(caption);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            if (defaultButtonCaptions.Any())
            {
                return defaultButtonCaptions.Select(caption => (ButtonSpec)new OkButton(caption)).ToList();
            }

            if (!customButtonCaptions.Any())
            {
                return base.GetButtons(form);
            }

            return customButtonCaptions.Select(caption => (ButtonSpec)new DialogButtonSpec(caption, () =>
            {
                pressedButtonCaption = (string)caption;
                form.Cancel();
            }, false, false, false)).ToList();
        }

        /// <summary>
        /// Shows the dialog and returns the caption of the custom button that closed it, or null when
        /// it was closed otherwise (OK when there are no custom buttons gives its caption too).
        /// </summary>
        public string ShowDialog()
        {
            pressedButtonCaption = null;
            bool ok = WinFormsDialogUtils.ShowDialog(this);
            return pressedButtonCaption ?? (ok ? OkButtonCaption : null);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            if (icon == null)
            {
                CollectMessageControls(grp);
                return;
            }

            var table = grp.AddTable();
            table.AddColumn(ColumnWidth.SizeToContent).AddIcon(icon);
            CollectMessageControls(table.AddColumn());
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
