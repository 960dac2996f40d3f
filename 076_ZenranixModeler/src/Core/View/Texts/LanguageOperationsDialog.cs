/*
 * Shows the project's text containers as checkable rows and applies a move, copy, swap or delete
 * of one language's translations to the texts in the checked rows. CollectInfo fills the
 * languages, the rows and the union of language codes. Both the grid columns and the language
 * combo boxes are built from that union. Choosing an Operation goes through SetOperation, which
 * sets the labels, the info text and an operationAction delegate. That delegate reads the source
 * and destination code fields only when it runs. Apply groups the applicable occurrences by
 * document, passes them to an updater, then resets the selection and collects the data again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Languages.AnalyticsEvents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.Texts;
public class LanguageOperationsDialog : DefaultFormSpec
{
    private readonly IIconManager iconManager;
    private readonly IUpdaterFactory updaterFactory;
    private readonly IProjectManager projectManager;
    private readonly ILanguageSettings languageSettings;
    private readonly IAnalyticsEventManager analyticsEventManager;
    /// <summary>
    /// These three are assigned only in CollectInfo, so any code that reads them depends on OnLoad
    /// having run first.
    /// </summary>
    private ReadOnlyCollection<Language> languages = null!;
    private ReadOnlyCollection<LanguageOperationRow> languageOperationRows = null!;
    private ReadOnlyCollection<string> allLanguagesCodes = null!;
    private string? sourceLanguageCode;
    private string? destinationLanguageCode;
    /// <summary>
    /// Stays false until OnLoad finishes, so the first Operation assignment in ResetUI always
    /// reaches SetOperation, even when the value equals the field's default.
    /// </summary>
    private bool dialogLoaded;
    private string? sourcePropertyName;
    private string? destinationPropertyName;
    private string? operationInfoProperty;
    private LanguageOperationEnum operation;
    /// <summary>
    /// The closure captures the fields, not their values, so it uses the codes selected at the
    /// moment it is invoked.
    /// </summary>
    private Action<Text>? operationAction;

    public LanguageOperationEnum Operation
    {
        get => operation;
        private set
        {
            // After load, picking the operation that is already selected does nothing; before
            // load, the same value still initializes labels and action.
            if (value == operation && dialogLoaded)
                return;
            SetOperation(value);
        }
    }

    public override LocalizableString Title => "Language Operations";
    public override LocalizableString OkButtonCaption => "Apply";
    public override LocalizableString CancelButtonCaption => "Close";
    public override int Width => 800;

    public LanguageOperationsDialog(
        IIconManager iconManager,
        IUpdaterFactory updaterFactory,
        IProjectManager projectManager,
        IAnalyticsEventManager analyticsEventManager)
    {
        this.iconManager = iconManager;
        this.updaterFactory = updaterFactory;
        this.projectManager = projectManager;
        this.analyticsEventManager = analyticsEventManager;

        // There is no project to take language settings from, so construction fails here rather
        // than later.
        if (projectManager.Project == null)
            throw new ArgumentNullException(nameof(projectManager.Project));

        languageSettings = projectManager.Project.Settings.LanguageSettings;
    }

    public override void OnLoad()
    {
        // ResetUI must run while dialogLoaded is still false so that its Move assignment sets
        // labels and operationAction.
        ResetUI();
        CollectInfo();
        dialogLoaded = true;
        base.OnLoad();
    }

    public override bool OnOKPressed()
    {
        return ApplyOperation();
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
        var groupSelect = grp.AddGroupBox("Selection");
        groupSelect.AddLabel("Please select the documents and/or modules that you want to update.", false);
        // The row source is a lambda, so the grid reads whichever collection CollectInfo most
        // recently stored.
        groupSelect.AddGrid(groupSelect.Caption, () => languageOperationRows, InitParameterGrid, 250)
            .InitLambdaTarget(allLanguagesCodes.CommaSeparated())
            .Validate(() => languageOperationRows.Any(languageOperationRow => languageOperationRow.Checked)
                    ? null
                    : Validation.BlockingError("Please select at least one row using the check boxes."))
            .Resizable(true);

        // The code list is the project's codes plus any extra codes found in row items. For
        // example, a project with en and de whose rows also hold fr gives 2 < 3, and the note is
        // shown.
        if (languages.Count < allLanguagesCodes.Count)
        {
            groupSelect.AddLabel(
                "Note: The columns of languages for which there are items but which are not included in the project are gray.", false);
        }

        CollectOperationProperties(grp);
    }

    private bool ApplyOperation()
    {
        // After the update, the selection is cleared and the rows are rebuilt so the grid reflects
        // the changed texts. Returning false hands the OK handler a negative result.
        ExecuteOperation();
        ResetUI();
        CollectInfo();
        return false;
    }

    private void CollectInfo()
    {
        ProgressUtil.Do("Collecting information...", () =>
        {
            this.languages = languageSettings.Languages.ToList().AsReadOnly();
            this.languageOperationRows = projectManager.Project
                .GetTextContainers(AppStoreModuleFilter.All)
                .Select(container => new LanguageOperationRow(container, iconManager.GetIcon(container.Unit, false))).ToList().AsReadOnly();
            // The project's own codes come first, then codes found only in row items. For example,
            // settings en, de plus row keys de, fr give en, de, fr.
            this.allLanguagesCodes = languageSettings.Languages
                .Select(l => l.Code)
                .Concat(languageOperationRows.SelectMany(r => r.Items.Keys))
                .Distinct().ToList().AsReadOnly();
        });
    }

    private void CollectOperationProperties(IGroup grp)
    {
        var groupSelect = grp.AddGroupBox("Operation");

        // The radio buttons write through the Operation property, so a change runs SetOperation
        // and swaps operationAction.
        groupSelect.AddRadioButtonsEnum<LanguageOperationEnum>(groupSelect.Caption, enums: null)
            .Get(() => Operation).Set(value => Operation = value);

        groupSelect.AddLabel(operationInfoProperty!, false);

        groupSelect.AddComboBox(sourcePropertyName!, allLanguagesCodes, GetLanguageDescription)
            .Get(() => sourceLanguageCode).Set(languageCode => sourceLanguageCode = languageCode)
            .Validate(() => sourceLanguageCode != null
                    ? null
                    : Validation.BlockingError("Please select a language."));

        // Delete sets an empty destination label, so only one combo box is added for it.
        if (string.IsNullOrWhiteSpace(destinationPropertyName))
            return;

        groupSelect.AddComboBox(destinationPropertyName!, allLanguagesCodes, GetLanguageDescription)
            .Get(() => destinationLanguageCode).Set(languageCode => destinationLanguageCode = languageCode)
            .Validate(() =>
            {
                if (destinationLanguageCode == null)
                    return Validation.BlockingError("Please select a language.");
                // A destination equal to the source is rejected, so Move, Copy and Swap always
                // receive two different codes.
                if (destinationLanguageCode == sourceLanguageCode)
                    return Validation.BlockingError("Please select a different language.");
                return null;
            });
    }

    /// <summary>
    /// Codes that Language.FromCode cannot resolve still get a readable header that shows the raw
    /// code. Known languages use their description without translation.
    /// </summary>
    private static LocalizableString GetLanguageDescription(string languageCode)
    {
        var language = Language.FromCode(languageCode);

        if (language == null)
            return Localizations.I18n("Unknown language (code '{0}')", languageCode);

        return Localizations.NotI18n(language.Description);
    }

    /// <summary>
    /// Occurrences from several checked rows that share a document end up in one list. The list is
    /// created when a document is first seen.
    /// </summary>
    private void CollectOccurrencesPerDocument(Dictionary<IDocument, List<TextOccurrence>> occurrencesPerDocument, LanguageOperationRow languageOperationRow)
    {
        // Filtering happens here, so documents with no applicable occurrence never reach the
        // updater.
        var textOccurrences = languageOperationRow.TextOccurrences.Where(IsOccurrenceApplicable);
        foreach (var occurrence in textOccurrences)
        {
            var document = occurrence.Document;
            if (!occurrencesPerDocument.ContainsKey(document))
                occurrencesPerDocument[document] = new List<TextOccurrence>();

            occurrencesPerDocument[document].Add(occurrence);
        }
    }

    private void ExecuteOperation()
    {
        ProgressUtil.Do(true, false, (IProgressInfo info) =>
        {
            var occurrencesPerDocument = new Dictionary<IDocument, List<TextOccurrence>>();
            // Only rows whose check box is set contribute occurrences.
            foreach (LanguageOperationRow languageOperationRow in languageOperationRows.Where(languageOperationRow => languageOperationRow.Checked))
            {
                CollectOccurrencesPerDocument(occurrencesPerDocument, languageOperationRow);
            }

            // This runs only for Delete with a source chosen that matches a predefined language.
            var deletedLanguage = Language.PredefinedLanguages.FirstOrDefault(l => l.Code.Equals(sourceLanguageCode));
            if (deletedLanguage != null && !string.IsNullOrEmpty(sourceLanguageCode) && Operation == LanguageOperationEnum.Delete)
            {
                // The event is handed over as a factory lambda, tagged TranslationsRemoved, before
                // any document is updated.
                analyticsEventManager.SendEvent(() => new LanguageConfiguredAnalyticsEvent(
                        deletedLanguage
                            .ToString(),
                        LanguageConfiguredAnalyticsEventAction.TranslationsRemoved)
                );
            }

            // Only documents that have at least one applicable occurrence are passed as keys. For
            // each one, operationAction runs on every collected Text.
            updaterFactory.Create(projectManager.Project).UpdateDocuments("Updating texts", occurrencesPerDocument.Keys,
                "Operation",
                document =>
                {
                    foreach (TextOccurrence item in occurrencesPerDocument[document])
                    {
                        operationAction!(item.Text);
                    }
                },
                true, info, true);
        });
    }

    /// <summary>
    /// Three frozen columns come first: check box, icon and name. They are followed by one
    /// fixed-width column per code in allLanguagesCodes.
    /// </summary>
    private void InitParameterGrid(IEtoGridConfig<LanguageOperationRow> config)
    {
        config.MultiSelect = true;

        config.AddCheckBoxColumn("", 24, languageOperationRow => languageOperationRow.Checked)
            .Set((languageOperationRow, value) => languageOperationRow.Checked = value)
            .FixedWidth(true).Frozen(true);

        config.AddIconColumn(languageOperationRow => languageOperationRow.Image)
            .FixedWidth(true).Frozen(true);

        config.AddTextColumn("Name", 160, r => r.Name)
            .FixedWidth(true).Frozen(true);

        // This is the set of codes configured in the project. Columns for any other code are drawn
        // as gray text on OSX or with the alternate cell background elsewhere.
        var languagesCodesInProject = languageSettings.GetLanguageCodes().ToList().AsReadOnly();

        foreach (string languageCode in allLanguagesCodes)
        {
            var columnHeader = GetLanguageDescription(languageCode);

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // Setting the background color does not work on OSX
                config.AddTextColumn(columnHeader, 200,
                        languageOperationRow => GetTextOccurrencesByLanguageCode(languageOperationRow, languageCode))
                    .ForeColor(_ => languagesCodesInProject.Any(code => code == languageCode)
                        ? ColorScheme.Text.Default
                        : ColorScheme.Controls.Common.TextDisabled)
                    .FixedWidth(true);
            }
            else
            {
                // Each cell shows the row's Items entry for this column's code, or "-" when the
                // row has none.
                config.AddTextColumn(columnHeader, 200,
                        languageOperationRow => GetTextOccurrencesByLanguageCode(languageOperationRow, languageCode))
                    .BackColor(_ => languagesCodesInProject.Any(code => code == languageCode)
                        ? ColorScheme.Controls.Grid.CellBackgroundDefault
                        : ColorScheme.Controls.Grid.CellBackgroundAlternate)
                    .FixedWidth(true);
            }
        }
    }

    private void ResetUI()
    {
        // Move is the default operation. Clearing both codes makes the combo box validation demand
        // a new choice after every apply.
        Operation = LanguageOperationEnum.Move;
        sourceLanguageCode = destinationLanguageCode = null;
    }

    /// <summary>
    /// The switch fills the source and destination labels, the info text and the delegate that will
    /// be run on each selected Text.
    /// </summary>
    private void SetOperation(LanguageOperationEnum value)
    {
        this.operation = value;

        switch (operation)
        {
            case LanguageOperationEnum.Move:
                this.destinationPropertyName = "Destination language";
                this.sourcePropertyName = "Source language";
                this.operationInfoProperty = "Moving the source language to the destination language will overwrite " +
                                             "all texts in the destination language with those in the source language; " +
                                             "texts that were absent in the source language will be absent in the destination language. " +
                                             "Afterwards, all texts in the source language are deleted.";
                this.operationAction = text => text.Move(sourceLanguageCode!, destinationLanguageCode!);
                break;

            case LanguageOperationEnum.Copy:
                this.destinationPropertyName = "Destination language";
                this.sourcePropertyName = "Source language";
                this.operationInfoProperty = "Copying the source language to the destination language will overwrite " +
                                             "all texts in the destination language with those in the source language; " +
                                             "texts that were absent in the source language will be absent in the destination language.";
                this.operationAction = text => text.Copy(sourceLanguageCode!, destinationLanguageCode!);
                break;

            case LanguageOperationEnum.Swap:
                this.destinationPropertyName = "Second language";
                this.sourcePropertyName = "First language";
                this.operationInfoProperty = "Swapping the source language and the destination language will " +
                                             "move all texts in the source language to the destination language and vice versa.";
                this.operationAction = text => text.Swap(sourceLanguageCode!, destinationLanguageCode!);
                break;

            case LanguageOperationEnum.Delete:
                // An empty destination label makes CollectOperationProperties skip the second
                // combo box.
                this.destinationPropertyName = string.Empty;
                this.sourcePropertyName = "Language";
                this.operationInfoProperty = "Deleting a language will delete all texts in that language.";
                this.operationAction = text => text.Delete(sourceLanguageCode!);
                break;

            default:
                // Any enum value outside the four handled cases is rejected.
                throw new ArgumentOutOfRangeException(nameof(Operation));
        }
    }

    private bool IsOccurrenceApplicable(TextOccurrence occurrence)
    {
        // Delete only needs texts that actually have a translation in the chosen language.
        if (Operation == LanguageOperationEnum.Delete)
            return occurrence.Text.FindTranslation(sourceLanguageCode!) != null;

        // For Move, Copy and Swap, a text that has only a destination translation is still
        // included, so the operation can act on its destination side.
        return occurrence.Text.FindTranslation(sourceLanguageCode!) != null
               || occurrence.Text.FindTranslation(destinationLanguageCode!) != null;
    }

    private static string GetTextOccurrencesByLanguageCode(LanguageOperationRow languageOperationRow, string languageCode)
    {
        // This returns the string form of the row's entry for the code, or "-" when there is none.
        return languageOperationRow.Items.TryGetValue(languageCode, out var value) ? value.ToString() : "-";
    }
}
