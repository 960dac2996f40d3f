/*
 * Two dialog forms for editing a Java dependency's group, artifact and version, and the exclusions
 * attached to it. EditJarDependencyForm binds three text boxes and a grid to the live Exclusions
 * list. The grid's New and Edit buttons open EditJarDependencyExclusionForm through the dialog
 * manager inside a transaction on the exclusion. Both forms trim what the user types and check
 * every field with the same ValidateDependency rule, so a dependency and its exclusions accept
 * exactly the same characters.
 */
using System.Text.RegularExpressions;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ModuleSettings
{
    /// <summary>
    /// Displays and allows editing a <see cref="JarDependencyExclusion"/>.
    /// </summary>
    public class EditJarDependencyExclusionForm : DocumentObjectForm<JarDependencyExclusion>
    {
        /// <summary>
        /// Only selects which title is shown; the fields behave the same when creating and when
        /// editing.
        /// </summary>
        private readonly bool isNew;

        public EditJarDependencyExclusionForm(JarDependencyExclusion jarDependency, bool isNew) : base(jarDependency)
        {
            this.isNew = isNew;
        }

        public override int Width => 512;

        public override string Title => isNew ? "Create Java Dependency Exclusion" : "Edit Java Dependency Exclusion";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The null-conditional Trim keeps a cleared field as null, which ValidateDependency
            // then reports as blank instead of throwing.
            grp.AddTextBox("Group ID", required: true)
               .Get(() => Element.GroupId)
               .Set(v => Element.GroupId = v?.Trim())
               .Validate(() => EditJarDependencyForm.ValidateDependency(Element.GroupId));

            grp.AddTextBox("Artifact ID", required: true)
               .Get(() => Element.ArtifactId)
               .Set(v => Element.ArtifactId = v?.Trim())
               .Validate(() => EditJarDependencyForm.ValidateDependency(Element.ArtifactId));
        }
    }

    /// <summary>
    /// Displays and allows editing a <see cref="JarDependency"/>.
    /// </summary>
    public class EditJarDependencyForm : DocumentObjectForm<JarDependency>
    {
        private readonly IDialogManager dialogManager;

        private readonly bool readOnly;

        /// <summary>
        /// The caller supplies the title. With readOnly set, every text box is locked and the
        /// grid's New, Edit and Delete buttons are disabled, so the dialog only displays the
        /// dependency.
        /// </summary>
        public EditJarDependencyForm(IDialogManager dialogManager, JarDependency jarDependency, LocalizableString title, bool readOnly) : base(jarDependency)
        {
            Title = title;
            this.dialogManager = dialogManager;
            this.readOnly = readOnly;
        }

        public override int Width => 512;
        public override string Title { get; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddTextBox("Group ID", required: true)
               .Editable(!readOnly)
               .Get(() => Element.GroupId)
               .Set(v => Element.GroupId = v?.Trim())
               .Validate(() => ValidateDependency(Element.GroupId));

            grp.AddTextBox("Artifact ID", required: true)
               .Editable(!readOnly)
               .Get(() => Element.ArtifactId)
               .Set(v => Element.ArtifactId = v?.Trim())
               .Validate(() => ValidateDependency(Element.ArtifactId));

            grp.AddTextBox("Version", required: true)
               .Editable(!readOnly)
               .Get(() => Element.Version)
               .Set(v => Element.Version = v?.Trim())
               .Validate(() => ValidateDependency(Element.Version));

            // The grid reads Element.Exclusions directly, so additions and removals made by the
            // tool buttons show up in the edited dependency.
            grp.AddGrid("Exclusions", () => Element.Exclusions, InitGrid, 160)
               .ShowLabel()
               .Resizable();
        }

        /// <summary>
        /// Returns null when the value is acceptable. For example, "org.apache" passes, " " fails
        /// as blank, and "org/apache" fails because of the slash.
        /// </summary>
        internal static Validation ValidateDependency(string? s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return Validation.BlockingError("Cannot be blank");
            }

            // The character class matches a colon, a backslash or a forward slash anywhere in the
            // string.
            var containsForbiddenChars = new Regex(@"[:\\/]").IsMatch(s);
            return !containsForbiddenChars ? null : Validation.BlockingError("Should not contain the following characters: / \\ :");
        }

        private void InitGrid(Controls.Grids.IEtoGridConfig<JarDependencyExclusion> config)
        {
            config.AddTextColumn("Group", 30, c => c.GroupId).ToolTip(c => Localizations.NotI18n(c.GroupId));
            config.AddTextColumn("Artifact", 30, c => c.ArtifactId).ToolTip(c => Localizations.NotI18n(c.ArtifactId));

            // Edit and Delete need both a writable dialog and exactly one selected row; the first
            // failing condition supplies the reason shown for the disabled button.
            Result IsEnabled(IList<JarDependencyExclusion> selectedItems)
            {
                return Result.Conditional(!readOnly, "cannot edit exclusions in read-only mode")
                             .And(Result.Conditional(selectedItems.Count == 1, "please select a single object"));
            }

            // New is enabled whether or not anything is selected, so only the read-only flag can
            // disable it.
            config.AddToolNewButton(CreateExclusion)
                  .Enabled(!readOnly);

            config.AddToolEditButton(EditExclusion)
                  .Enabled(IsEnabled);

            config.AddToolDeleteButton(DeleteExclusion)
                  .Enabled(IsEnabled);
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, which the grid's New button receives as its
        /// result instead of a row.
        /// </summary>
        private JarDependencyExclusion? CreateExclusion()
        {
            // The exclusion is built with the edited dependency as its constructor argument, but
            // it joins Exclusions only after the dialog reports success, so a cancelled dialog
            // leaves the list unchanged.
            var jarDependency = new JarDependencyExclusion(Element);
            if (!ShowJarDependencyExclusionForm(jarDependency, true, "Create Jar Dependency Exclusion"))
            {
                return null;
            }

            Element.Exclusions.Add(jarDependency);
            return jarDependency;
        }

        private void EditExclusion(JarDependencyExclusion exclusion)
        {
            ShowJarDependencyExclusionForm(exclusion, false, "Edit Jar Dependency Exclusion");
        }

        private bool ShowJarDependencyExclusionForm(JarDependencyExclusion exclusion, bool isNew, LocalizableString actionDescription)
        {
            return dialogManager.ShowEtoDialogInTransaction(new EditJarDependencyExclusionForm(exclusion, isNew), exclusion, actionDescription);
        }

        /// <summary>
        /// The exclusion is removed directly from the live list, without a confirmation or
        /// transaction in this method.
        /// </summary>
        private void DeleteExclusion(JarDependencyExclusion exclusion)
        {
            Element.Exclusions.Remove(exclusion);
        }
    }
}
